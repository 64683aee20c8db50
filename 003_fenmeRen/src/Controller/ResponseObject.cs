/*
 * Pairs a result of any type with a UserMessage so one return value carries both.
 */
namespace fenmeRen.Controller
{
    public class ResponseObject<T>
    {
        public ResponseObject(T theObject, UserMessage outMessage)
        {
            TheObject = theObject;
            OutMessage = outMessage;
        }
        public UserMessage OutMessage { get; set; }
        public T TheObject { get; set; }
    }
}
