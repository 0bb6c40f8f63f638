// Stand-in for the maker's framework library.
namespace GALREVAN.Framework.ApiUtils.Responses
{
    /// <summary>
    /// An answer's data and message
    /// </summary>
    public class ResponseObject<T>
    {
        public T Data { get; set; }
        public string Message { get; set; }
    }
}
