/*
 * Carries the friend added on a detail page to listeners of its add event.
 */
using System;
using fenmeRen.Model;
namespace norteRa.Friends
{
    public class AddEventArgs :EventArgs
    {
        public AddEventArgs()
        {
            
        }

        public YFriend AddedFriend { get; set; }
       
    }
}
