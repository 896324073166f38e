/*
 * Spawn point for free sheep. Awake creates a starting batch at this object's position and
 * rotation, then sets up a looping timer that adds one sheep every IntervalTime seconds. The timer
 * starts paused, and IsEnable pauses or resumes it. Pressing T destroys every free-sheep entity.
 */
using Timers;
using UnityEngine;

public class GeneratorFreeSheep : MonoBehaviour
{
    public          int         FreeSheepStartUpNum                 = 40;
    public          float       IntervalTime                        = 5;
    [SerializeField]
    private         bool        _isEnable                           = false;
    public          Timer       Timer;

    public          bool        IsEnable
    {
        get => _isEnable;
        set
        {
            _isEnable = value;
            // Needs Timer to exist; Awake creates it before the first assignment.
            Timer.SetPaused(!_isEnable);
        }
    } 

    private void Awake()
    {
        // The starting batch is created right away, whatever IsEnable holds: 40 sheep with the
        // defaults.
        for (int i = 0; i < FreeSheepStartUpNum; i++) 
        {
            CreateFreeSheep();
        }

        Timer   = MonoSingleton<TimersManager>.Instance.SetLoopableTimer(this, IntervalTime, CreateFreeSheep);
        IsEnable = false;
    }

    public void CreateFreeSheep()
    {
        var entity  = People1000Context.Instance.CreateEntity(transform.position, transform.rotation.eulerAngles);
        entity.IsEnable = true;
    }

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.T))
        {
            People1000Context.Instance.DestroyAllEntities();
        }
    }
}
