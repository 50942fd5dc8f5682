namespace HandyProcess.Transport
{
    /// <summary>The answer to a request between line stations: success, message and data.</summary>
    public class ProcessingResult
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public ProcessingData Data { get; set; }
    }

    public class ProcessingData
    {
        public string Value { get; set; }
    }
}
