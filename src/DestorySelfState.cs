/*
 * Runs when a sheep is absorbed by another head sheep. Enter hands the victim to the absorbing
 * head as a new flock member, then removes or parks the victim, and shows a pooled effect that
 * goes back to the pool one second later. All the work happens in Enter; there is no per-frame
 * logic.
 */
using JALROZO_DataModule;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

public class DestorySelfState : StateMachine.EntityState
{
    
    private SheepActorEntity _sheepActorEntity; 
    
    private JALROZO_MusicData _musicData = new JALROZO_MusicData();
    private AudioSource _audioSource;

    public override void Initialize(IEntity entity)
    {
        base.Initialize(entity);
        _sheepActorEntity = (SheepActorEntity)entity;

    }

    public override void Enter()
    {
        base.Enter();
        GameObject effect = null;
        // The absorption sound plays only when the absorbing head is the player's.
        if (_sheepActorEntity.AssimilationHeadSheepActorEntity == RuntimeData.Instance.PlayerHeadSheepActorEntity)
        {
            MonoSingleton<MusicMgr>.Instance.PlayEffect(MusicType.MainScence.assimilation, true,
                GameKernel.GetDataCenter().MusicData.Sfx_Volume);
        }
        
        switch (_sheepActorEntity.SheepType)
        {
            case SheepType.FlockSheep:
                //创建一只玩家扮演的跟随羊(专属于头羊的跟随羊)
                _sheepActorEntity.AssimilationHeadSheepActorEntity
                    .CreateFlockSheepActorEntity(_sheepActorEntity.GetTrInfo());
                // A flock sheep leaves its old head, so that head's FlockNum drops by one. In the
                // shown head types, the absorber's count rises inside CreateFlockSheepActorEntity,
                // which also pushes the TrInfo back into TrInfoObjPool.
                _sheepActorEntity.HeadSheepActorEntity.FlockNum--;
                _sheepActorEntity.Destroy();
                effect = SkinPeopleCreateSystem.EffectGoPool.Acquire(_sheepActorEntity.GetTrInfo().Pos, Quaternion.identity);
            
                break;
            // A free sheep has no previous head, so no count is lowered.
            case SheepType.FreeSheep:
                _sheepActorEntity.AssimilationHeadSheepActorEntity
                    .CreateFlockSheepActorEntity(_sheepActorEntity.GetTrInfo());
                _sheepActorEntity.Destroy();
                effect = SkinPeopleCreateSystem.EffectGoPool.Acquire(_sheepActorEntity.GetTrInfo().Pos, Quaternion.identity);

                break;
            // A beaten head sheep is not destroyed. It is marked dead, gives the winner a single
            // new flock member, has its death recorded under both sheep names and is switched to
            // NoneState.
            case SheepType.HeadSheep:
                HeadSheepActorEntity headSheepActorEntity = (HeadSheepActorEntity) _sheepActorEntity;
                headSheepActorEntity.IsDie = true;
                MonoSingleton<MusicMgr>.Instance.PlayEffect(MusicType.MainScence.kill, true,
                    GameKernel.GetDataCenter().MusicData.Sfx_Volume);
                _sheepActorEntity.AssimilationHeadSheepActorEntity
                    .CreateFlockSheepActorEntity(_sheepActorEntity.GetTrInfo());
                RuntimeData.Instance.RecordFlockDeath(headSheepActorEntity.SheepName,
                    _sheepActorEntity.AssimilationHeadSheepActorEntity.SheepName);
                _sheepActorEntity.InternalEntityMachine.ChangeState<NoneState>();
               effect = SkinPeopleCreateSystem.EffectGoPool.Acquire(_sheepActorEntity.GetTrInfo().Pos, Quaternion.identity);
                // Losing the player's head ends the game mode. Any other head is moved to (1000,
                // 1000, 1000), away from the play area.
                if (headSheepActorEntity == RuntimeData.Instance.PlayerHeadSheepActorEntity)
                {
                    MessageDispatcher.SendMessage("BrawlModeEntityState_EndGameMode", 0);
                }
                else 
                {
                    headSheepActorEntity.transform.position= new Vector3(1000,1000, 1000);
                }

                break;
        }
        // Sheep types outside the three cases leave effect null, so no timer is set.
        if (effect != null)
        {
            MonoSingleton<Timers.TimersManager>.Instance.SetTimer(this, 1, () =>
            {
                SkinPeopleCreateSystem.EffectGoPool.Release(effect);
            });
        }
    }

 
}
