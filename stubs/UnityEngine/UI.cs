// Stand-in for Unity's UI (Text, Image, Button) and for Standard Assets' AutoCam: they keep their
// state, nothing is drawn. AutoCam follows its target.
namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }
    public class Image : Behaviour { public Sprite sprite; }
    public class Button : Behaviour { public bool interactable = true; }
}

namespace UnityStandardAssets.Cameras
{
    using UnityEngine;

    public class AutoCam : MonoBehaviour
    {
        Transform target;
        public void SetTarget(Transform newTransform) => target = newTransform;

        void Update()
        {
            if (target == null) return;
            transform.position = target.position;
            transform.rotation = target.rotation;
        }
    }
}
