namespace Com.Google.Android.Gms.Common.Api
{
    /// <summary>
    /// The final result of invoking an API method.
    /// </summary>
    public interface Result
    {
        /// <summary>
        /// Every result exposes a Status, so a receiver can always test success before reading the
        /// rest.
        /// </summary>
        Status getStatus();
    }

    /// <summary>
    /// A receiver for the result of an asynchronous request.
    /// </summary>
    /// <remarks>
    /// All results have a {@link Status} object allowing the client to check whether the request
    /// was successful or not, and if not, what went wrong.
    /// </remarks>
    /// <remarks>
    /// Results will be returned via {@link ResultCallback}, {@link PendingResult.setResultCallback}
    /// or alternatively, a call can be blocked awaiting the request to complete with
    /// {@link PendingResult.await()}.
    /// </remarks>
    public interface ResultCallback<R> where R : Result
    {
        /// <summary>
        /// This method will be triggered when the results are ready.
        /// </summary>
        /// <param name="result">The result from the operation<see cref="Status"/> object</param>
        void onResult(R result);
    }
}
