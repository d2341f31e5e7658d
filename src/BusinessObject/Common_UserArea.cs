using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class Common_UserArea
    {
        public int ID { get; set; }
        public string NAME { get; set; }
    }
}
