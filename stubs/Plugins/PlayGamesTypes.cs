// Stand-in for the Play Games plug-in's types that src/GooglePlayGames and src/Com name: bare declarations.
namespace GooglePlayGames {
    public interface TokenClient { }
}

namespace GooglePlayGames.Native.PInvoke {
    public class PlatformConfiguration { }
}

namespace GooglePlayGames.BasicApi {
    public class PlayGamesClientConfiguration { }
    public class PlayerStats { }
    public enum CommonStatusCodes { }
    /// <summary>
    /// This stub's enum has no values, unlike the plug-in's ResponseStatus, which defines results
    /// such as Success.
    /// </summary>
    public enum ResponseStatus { }
}

namespace GooglePlayGames.BasicApi.Multiplayer {
    public class TurnBasedMatch { }
    public class Invitation { }
}

namespace GooglePlayGames.BasicApi.Events {
    public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Nearby {
    public struct EndpointDetails { }
}

namespace Com.Google.Android.Gms.Common.Api {
    public class Status { }
    public class PendingResult<R> { }
    public class GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats {
    public interface PlayerStats { }
    public class Stats_LoadPlayerStatsResultObject { }
}
