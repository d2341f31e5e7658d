/*
 * Declares an empty class with no members, so its instances carry no data.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class CaseType_CategoryMappingMaster
    {

    }
}
