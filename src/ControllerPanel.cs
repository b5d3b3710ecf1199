/*
 * Has no behaviour of its own, only public panel references.
 */
using UnityEngine;

public class ControllerPanel : MonoBehaviour
{
    /// <summary>
    /// Unity serializes public fields, so the Inspector can assign these.
    /// </summary>
    public ControllerPlayerInfoPanel infoPanel;
    public ControllerPlayerAttackPanel attackPanel;
    public ControllerPlayerStatusPanel statusPanel;
}
