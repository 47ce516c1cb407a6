// Stand-in for the Unity Ads package (UnityEngine.Advertisements): no network, no ad. Every placement is
// ready once Initialize has been called, and Show answers at once through options.resultCallback with
// Finished, unless a test has set Advertisement.NextResult or marked the placement not ready.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished,
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        private const string DefaultPlacement = "video"; // what Show(options) without a placement shows
        private static bool initialized;
        private static readonly HashSet<string> notReady = new HashSet<string>();

        /// <summary>Test hook: the answer of the next Show (then cleared); null means Finished.</summary>
        public static ShowResult? NextResult;

        /// <summary>Test hook: marks a placement ready (the default) or not ready.</summary>
        public static void SetReady(string placement, bool ready)
        {
            if (ready) notReady.Remove(placement); else notReady.Add(placement);
        }

        public static void Initialize(string gameId)
        {
            initialized = true;
            Console.WriteLine("[Ads] initialize " + gameId);
        }

        public static bool IsReady(string placementId) => initialized && !notReady.Contains(placementId);

        public static void Show(ShowOptions options) => Show(DefaultPlacement, options);

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = ShowResult.Failed; // a placement that is not ready fails without using NextResult
            if (IsReady(placementId))
            {
                result = NextResult ?? ShowResult.Finished;
                NextResult = null;
            }
            Console.WriteLine("[Ads] show " + placementId + " -> " + result);
            options?.resultCallback?.Invoke(result);
        }
    }
}
