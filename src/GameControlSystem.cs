/*
 * Logic system whose internal machine holds three states, main menu, brawl round and round end,
 * and starts in the main menu. The other overrides only defer to the base.
 */
using UnityEngine;

public              class       GameControlSystem : LogicSystemEntity
{
    public override void        AddSystemStates()
    {
        InternalEntityMachine.AddState<MainMenuEntityState>();
        InternalEntityMachine.AddState<BrawlModeEntityState>();
        InternalEntityMachine.AddState<BrawlModeEndEntityState>();
        InternalEntityMachine.SetInitialState<MainMenuEntityState>();
    }
    
    public override void        Initialize(IEntity entity = null)
    {
        base.Initialize(entity);
    }

    public override void        UnInitialize()
    {
        base.UnInitialize();
    }
}
