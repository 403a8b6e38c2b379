// Stand-in for Unity's services: Analytics prints its events, Advertisement is a plain ads stand-in, Social never signs in.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.Analytics {
    public enum AnalyticsResult { Ok }

    public static class Analytics {
        // Prints "Analytics: <name> k=v ..." on standard output.
        public static AnalyticsResult CustomEvent(string p_name, IDictionary<string, object> p_data) {
            string fields = p_data == null ? "" : string.Concat(p_data.Select(p => " " + p.Key + "=" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
            Console.WriteLine("Analytics: " + p_name + fields);
            // Always Ok, unlike Unity, whose result can report that the event was not sent.
            return AnalyticsResult.Ok;
        }
    }
}

namespace UnityEngine.Advertisements {
    public enum ShowResult { Failed = 0, Finished = 2 }

    public class ShowOptions {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement {
        // Whether an ad is ready to show (the host or a test may change it).
        public static bool ready = true;

        public static bool IsReady(string p_placement) => ready;

        public static void Show(string p_placement, ShowOptions p_options) {
            if(!ready) {
                p_options?.resultCallback?.Invoke(ShowResult.Failed);
                return;
            }
            Console.WriteLine("Ad: " + p_placement);
            // A ready ad finishes at once; Skipped, which Unity can report, is never given here.
            p_options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

namespace UnityEngine.SocialPlatforms {
    public interface ILocalUser {
        bool authenticated { get; }
        void Authenticate(Action<bool> p_callback);
    }

    public interface ISocialPlatform {
        ILocalUser localUser { get; }
        void ReportScore(long p_score, string p_board, Action<bool> p_callback);
        void ShowLeaderboardUI();
    }

    // The default platform: its user never signs in.
    public class Local : ISocialPlatform, ILocalUser {
        public ILocalUser localUser => this;
        public bool authenticated => false;

        public void Authenticate(Action<bool> p_callback) {
            p_callback?.Invoke(false);
        }

        public void ReportScore(long p_score, string p_board, Action<bool> p_callback) {
            p_callback?.Invoke(false);
        }

        public void ShowLeaderboardUI() { }
    }
}

namespace UnityEngine {
    public static class Social {
        static ISocialPlatform _active;

        public static ISocialPlatform Active {
            get => _active ??= new Local();
            set => _active = value;
        }

        public static ILocalUser localUser => Active.localUser;

        public static void ReportScore(long p_score, string p_board, Action<bool> p_callback) {
            Active.ReportScore(p_score, p_board, p_callback);
        }

        public static void ShowLeaderboardUI() {
            Active.ShowLeaderboardUI();
        }
    }
}
