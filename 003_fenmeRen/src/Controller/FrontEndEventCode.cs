/*
 * Integer codes for front-end events: Refresh is 0, Delete 1, UIRefresh 2.
 */
namespace fenmeRen.Controller
{
    public enum FrontEndEventCode : int{
        Refresh=0, Delete, UIRefresh
    }
}
