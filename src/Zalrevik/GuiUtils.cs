using UnityEngine;

namespace Zalrevik {
    public static class GuiUtils {
        public enum SpaceType {
            /// <summary>
            /// Screen pixels with the origin at the top left, as native (Android) views use.
            /// </summary>
            AndroidScreen
        }

        public static void DestroyChildren(GameObject parent) {
            foreach (Transform child in parent.transform) {
                Object.Destroy(child.gameObject);
            }
        }

        /// <summary>
        /// The screen rect that the RectTransform covers, in the given space.
        /// </summary>
        public static Rect GetRectInCanvas(this RectTransform rectTransform, Canvas canvas, Camera camera, SpaceType spaceType) {
            var rect = rectTransform.rect;
            var scale = rectTransform.lossyScale;
            var eye = canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : camera;
            var min = RectTransformUtility.WorldToScreenPoint(eye, rectTransform.position + Vector3.Scale(scale, new Vector3(rect.xMin, rect.yMin)));
            var max = RectTransformUtility.WorldToScreenPoint(eye, rectTransform.position + Vector3.Scale(scale, new Vector3(rect.xMax, rect.yMax)));
            // Unity's screen origin is the bottom left; flip y for a top-left origin.
            return new Rect(min.x, Screen.height - max.y, max.x - min.x, max.y - min.y);
        }
    }
}
