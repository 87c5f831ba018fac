// Stand-in for UnityEngine.UI's Text and Image, and for Unity Ads' Advertisement: nothing is drawn;
// the example prints the texts on screen, and a video ad is only printed.
using System;

namespace UnityEngine.UI {
    public class Text : Behaviour {
        public string text;
        public Color color = new Color { a = 1f };
    }

    public class Image : Behaviour {
        public Color color = new Color { a = 1f };
    }
}

namespace UnityEngine.Advertisements {
    public static class Advertisement {
        public static void Show() => Console.WriteLine("[ads] video ad shown");
    }
}
