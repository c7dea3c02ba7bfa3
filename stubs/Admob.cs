// Stand-in for the AdMob plug-in: no ad is fetched. Loading readies one interstitial, showing uses it up.
namespace admob
{
    public class Admob
    {
        static Admob instance;
        bool ready;

        public static Admob Instance() => instance ??= new Admob();

        public bool isInterstitialReady() => ready;

        public void loadInterstitial() => ready = true;

        public void showInterstitial()
        {
            if (ready)
            {
                ready = false;
                System.Console.WriteLine("Interstitial shown");
            }
        }
    }
}
