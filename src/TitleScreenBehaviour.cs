/// <summary>
/// Menu controller of the title scene; the inherited instance is the one the panels call.
/// </summary>
public class TitleScreenBehaviour : GUIBaseBehaviour {
}
