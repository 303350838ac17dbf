// Stand-in for the engine's UnityEngine.Font and FontStyle: a font asset that renders no glyphs.
namespace UnityEngine {
    public enum FontStyle {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldAndItalic = 3
    }

    public class Font : Object {
        /// <summary>Fills the glyph texture in the engine; there is no glyph texture here.</summary>
        public void RequestCharactersInTexture(string characters, int size, FontStyle style) {
        }
    }
}
