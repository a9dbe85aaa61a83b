/*
 * Engine stand-in: UnityEngine.UI, the one UI component that the scripts read. Not the engine's
 * UI: the player's `type` command sets its text.
 */
namespace UnityEngine.UI
{
    public class InputField : Behaviour
    {
        public string text { get; set; } = "";
    }
}
