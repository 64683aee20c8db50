/*
 * Holds a user's avatar image as raw bytes, in thumbnail and original sizes.
 */
using System;

namespace fenmeRen.Model
{
    public class Avatar
    {
        public Avatar()
        {

        }
        public Int32 UserID { get; set; }
        public byte[] Thumbnail{get;set;}
        public byte[] Original {get;set;}

    }
}
