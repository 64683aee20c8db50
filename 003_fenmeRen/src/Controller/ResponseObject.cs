namespace fenmeRen.Controller
{
    /// <summary>
    /// Pairs a result with a user message.
    /// </summary>
    public class ResponseObject<T>
    {
        public ResponseObject(T t, UserMessage m)
        {
            TheObject = t;
            OutMessage = m;
        }
        public UserMessage OutMessage { get; set; }
        public T TheObject { get; set; }
    }
}
