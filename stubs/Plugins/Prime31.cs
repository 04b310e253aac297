// Stand-in for the Prime31 Flurry analytics plug-in: a session start prints a line.
using System;

namespace Prime31
{
    public static class FlurryAnalytics
    {
        public static void startSession(string apiKey, bool enableCrashReporting)
        {
            Console.WriteLine("analytics: session started");
        }
    }
}
