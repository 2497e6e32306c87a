// Stand-in for System.Windows.Media.GlyphTypeface of WPF's PresentationCore, for Mono, which has no
// WPF. WPF pack resources cannot be opened there, so constructing one always fails, which the
// caller (LatoWinFormsFont) treats as "no glyph map" and keeps its fallback font.
using System;
using System.Collections.Generic;

namespace System.Windows.Media
{
    public class GlyphTypeface
    {
        public GlyphTypeface(Uri typefaceSource)
        {
            throw new NotSupportedException("WPF font resources are not available under Mono: " + typefaceSource);
        }

        public IDictionary<int, ushort> CharacterToGlyphMap { get; } = new Dictionary<int, ushort>();
    }
}
