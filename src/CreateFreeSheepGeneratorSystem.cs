/*
 * Loads a generator prefab and a point-path prefab from Resources at the world origin and keeps
 * their components, then switches every entry of the generator's free-sheep list on or off
 * together. Initialize must run before StartSpawnNpc or StopSpawnNpc, since both read the
 * Generator it assigns.
 */
using UnityEngine;

// 这个系统用来创建Generator预制体上 附加了Generator脚本的GameObject
// 这个游戏物体中存放了生成器信息
// 如果用代码来创建的话有点复杂，所以在Unity编辑器中创建好了

// 这个系统是程序直接控制游戏物体Generator
public class CreateFreeSheepGeneratorSystem : LogicSystemEntity
{
    public Generator Generator;

    public PointPath PointPath;
    
    public override void Initialize(IEntity entity = null)
    {
        // 创建生成器预制体
        GameObject generatorGo = Object.Instantiate(Resources.Load<GameObject>("YJCS/Prefabs/GeneratorFreeSheep/GeneratorFreeSheep"),Vector3.zero,Quaternion.identity);
        this.Generator = generatorGo.GetComponent<Generator>();

        //创建路径预制体
        GameObject pointPathGo = Object.Instantiate(Resources.Load<GameObject>("YJCS/Prefabs/PointPath/PointPath"), Vector3.zero, Quaternion.identity);
        this.PointPath = pointPathGo.GetComponent<PointPath>();
    }

    //启动生成控制器
    public void StartSpawnNpc()
    {
        // Only each entry's IsEnable flag is set to true here; nothing in this method spawns
        // directly.
        for (int i = 0; i < this.Generator.GeneratorFreeSheepList.Count; i++)
        {
            this.Generator.GeneratorFreeSheepList[i].IsEnable = true;
        }
    }

    //停止生成
    public void StopSpawnNpc()
    {
        for (int i = 0; i < this.Generator.GeneratorFreeSheepList.Count; i++)
        {
            this.Generator.GeneratorFreeSheepList[i].IsEnable = false;
        }
    }
}
