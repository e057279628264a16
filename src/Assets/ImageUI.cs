/*
 * Loads the ImageHelp/FillWhiteRectangle sprite from Resources on every call; Resources.Load
 * returns null if the asset is absent.
 */
using UnityEngine;

namespace Assets
{
    public static class ImageUI
    {
        public static Sprite GetEmptySprite() => Resources.Load<Sprite>("ImageHelp/FillWhiteRectangle");
    }
}
