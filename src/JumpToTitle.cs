/*
 * Switches the scene manager to the title scene with a black fade.
 */
using CaltaDex.AdvSystem;

public class JumpToTitle {
    public void JumpTitle() {
        SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new TitleSceneController(), SceneManager.FadeType.Black);
    }
}
