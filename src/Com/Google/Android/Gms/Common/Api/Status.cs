/*
 * Declares interface shapes for a result that reports a status, a callback that receives such a
 * result, and a stats service. The generic constraint limits callbacks to Result types. The stats
 * service's loadPlayerStats returns a pending result typed on Stats_LoadPlayerStatsResultObject,
 * and Stats_LoadPlayerStatsResult adds a getPlayerStats accessor to Result.
 */
namespace Com.Google.Android.Gms.Common.Api {
    using st = System;
    using pab=Com.Google.Android.Gms.Common.Api;
	
    public interface Result {
		  pab::Status getStatus();
    }

    public interface ResultCallback<R> where R : pab::Result {
		  /// <param name="arg_Result_1">
		  /// type: R where R : Com.Google.Android.Gms.Common.Api.Result
		  /// </param>
		  void onResult(R arg_Result_1);
    }
}

namespace Com.Google.Android.Gms.Games.Stats {
    using st = System;
    using stat=Com.Google.Android.Gms.Games.Stats;
    using pac=Com.Google.Android.Gms.Common.Api;
	
    public interface Stats {
		  /// <param name="arg_GoogleApiClient_1">
		  /// type: Com.Google.Android.Gms.Common.Api.GoogleApiClient
		  /// </param>
		  pac::PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(pac::GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
    }

    public interface Stats_LoadPlayerStatsResult : pac::Result {
		  stat::PlayerStats getPlayerStats();
    }
}
