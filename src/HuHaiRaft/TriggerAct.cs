/*
 * On each update, TriggerExecute runs only when Filter returns true, and its bool result is
 * discarded.
 */
namespace HuHaiRaft
{
    public abstract class TriggerAct<TEntity> : ITriggerAct
        where TEntity : class, IEntity, new()
    {
        public bool IsEnable { get; set; }

        public void OnUpdate()
        {
            if (Filter())
            {
                TriggerExecute();
            }
        }

        protected abstract bool Filter();
        protected abstract bool TriggerExecute();
    }
}
