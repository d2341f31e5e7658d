/*
 * Holds a notification's text, an image name and URL, and creation audit fields, as plain settable
 * properties.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class NotificationMaster
    {
        public int ID { get; set; }
        public string DESCRIPTION { get; set; }
        public string IMAGENAME { get; set; }
        public string IMAGEURL { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string CREATEDBY { get; set; }
    }
}
