/*
 * Holds graphics settings as plain serializable data: a quality index, a resolution index and a
 * full-screen flag that defaults to true.
 */
using System;
namespace Assets.BinarySerializer.ModelsSave
{
    // Для сериализации
    [Serializable]
    public class DataGraphicsSerializer
    {
        public int QualityIndex { get; set; }
        public int ResolutionIndex { get; set; }
        public bool IsFullScreen { get; set; } = true;
    }
}
