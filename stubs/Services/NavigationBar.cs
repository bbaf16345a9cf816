// Stand-in for the phone's system bars (Android's immersive mode through View.setSystemUiVisibility): hiding
// the navigation bar is printed.
using System;

namespace Services
{
    public static class NavigationBar
    {
        public static void Hide()
        {
            Console.WriteLine("[Phone] navigation bar hidden");
        }
    }
}
