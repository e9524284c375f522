// Stand-in for Unity's UnityEngine.SceneManagement (SceneManager, Scene) and
// UnityEngine.AsyncOperation. A scene is the builder registered with Host.RegisterScene; loading
// one (at the start of the next frame, as in Unity) destroys every root object that is not
// DontDestroyOnLoad and runs the builder again.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }
        public event Action<AsyncOperation> completed;

        internal void Finish()
        {
            isDone = true;
            if (completed != null)
                completed(this);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name) { this.name = name; }

        public string name { get; private set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene(Runtime.activeScene); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            Runtime.pendingScene = sceneName;
            Runtime.pendingSceneOp = op;
            return op;
        }
    }
}
