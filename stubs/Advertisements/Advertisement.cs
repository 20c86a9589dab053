// Stand-in for Unity Ads: no ad service here, so showing an ad says so on the console.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show()
        {
            System.Console.WriteLine("ad: shown");
        }
    }
}
