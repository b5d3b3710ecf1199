/*
 * Placeholder action that does nothing when it starts and succeeds on its first update.
 */
using BehaviorDesigner.Runtime.Tasks;

public class AAction : Action
{
    public override void OnStart()
    {
        
    }

    public override TaskStatus OnUpdate()
    {
        return TaskStatus.Success;
    }
}
