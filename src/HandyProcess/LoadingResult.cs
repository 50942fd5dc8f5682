namespace HandyProcess
{
    /// <summary>The outcome of a long task: whether it succeeded and the message for the operator.</summary>
    public class LoadingResult
    {
        public LoadingResult(bool result, string message)
        {
            Result = result;
            Message = message;
        }

        public bool Result { get; }
        public string Message { get; }
    }
}
