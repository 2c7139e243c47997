using UnityEngine;
using UnityEngine.UI;

namespace Assets.Code
{
    public static class UIUtils
    {
        /// <summary>
        /// Anchors span the whole parent and the offsets are zeroed, so it covers the screen.
        /// </summary>
        public static void FillScreen(this Image img)
        {
            var rt = img.transform as RectTransform;
            rt.anchorMin = new Vector2(0, 0);
            rt.anchorMax = new Vector2(1, 1);
            rt.pivot = new Vector2(.5f, .5f);
            rt.offsetMin = new Vector2(0, 0);
            rt.offsetMax = new Vector2(0, 0);
        }
    }
}
