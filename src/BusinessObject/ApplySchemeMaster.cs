using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class ApplySchemeMaster
    {

    }
}
