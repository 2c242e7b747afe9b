using System;
using System.Collections.Generic;
using GooglePlayGames.Native;
using GooglePlayGames.Native.PInvoke;
using Com.Google.Android.Gms.Common.Api;

namespace GooglePlayGames.BasicApi.Events
{
  /// <summary>
  /// Defines how the event is shown in the game and on the player's client.
  /// </summary>
  [Obsolete("Events are deprecated in GPGS v2")]
  public enum EventVisibility
  {
    /// <summary>
    /// Numbering starts at 1, so default(EventVisibility), which is 0, names no member.
    /// </summary>
    Hidden = 1,
    Revealed = 2
  }

  /// <summary>
  /// Every member also carries its own Obsolete attribute. Callbacks receive a ResponseStatus
  /// together with the data, so check the status before using the event or list.
  /// </summary>
  [Obsolete("Events are deprecated in GPGS v2")]
  public interface IEventsClient
  {
    /// <summary>Retrieves all the available events for the signed in player.</summary>
    /// <param name="source">Dictates whether to fetch fresh metadata or not.</param>
    /// <param name="callback">Callback to be invoked upon response.</param>
    [Obsolete("Events are deprecated in GPGS v2.  Machine your own event machine or use google analytics")]
    void FetchAllEvents(DataSource source, Action<ResponseStatus, List<IEvent>> callback);

    /// <summary>Retrieves the logged in player's metadata for the given event.</summary>
    /// <param name="source">Dictates whether to fetch fresh metadata or not.</param>
    /// <param name="eventId">The ID of the event in question.</param>
    /// <param name="callback">Callback to be invoked upon response.</param>
    [Obsolete("Events are deprecated in GPGS v2.  Machine your own event machine or use google analytics")]
    void FetchEvent(DataSource source, string eventId, Action<ResponseStatus, IEvent> callback);

    /// <summary>Increments the specified event tied to the currently logged in player by the specified number of steps.</summary>
    /// <param name="eventId">The event ID to set progress for.</param>
    /// <param name="stepsToIncrement">The number of steps to increment. Note that this value must be positive.</param>
    [Obsolete("Events are deprecated in GPGS v2.  Machine your own event machine or use google analytics")]
    void IncrementEvent(string eventId, uint stepsToIncrement);
  }
}
