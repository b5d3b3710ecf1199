/*
 * Shows an Also symbol at the enemy's position when the task starts.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

public class AFloat : Action
{
    public override void OnStart()
    {
        FloatCanvas.instance.CreateSymbol(gameObject.transform.position, FloatCanvas.SymbolType.Also);
    }
}
