/*
 * Callback signature that reports progress for an id, then signals success through a boolean
 * callback.
 */
using System;

namespace GooglePlayGames
{
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
