/*
 * Holds a department's key, code, name, string ISACTIVE flag and stamps. It has no constructor and
 * no related rows, so a new instance holds only default values.
 */
namespace DataAccess.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class CM_DEPARTMENT
    {
        public int DEPARTMENT_ID { get; set; }
        public string DEPARTMENTCODE { get; set; }
        public string DEPARTMENTNAME { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string MODIFIEDBY { get; set; }
        public Nullable<System.DateTime> MODIFIEDDATE { get; set; }
    

    }
}
