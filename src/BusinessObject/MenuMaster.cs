/*
 * Describes a menu entry with its page title, URL, image, display order and parent, plus the
 * permissions attached to it held in three forms.
 */
using System;
using System.Collections.Generic;

namespace BusinessObject
{
    public class MenuMaster
    {
        public int MENU_ID { get; set; }
        public string MENUCODE { get; set; }
        public string MENUNAME { get; set; }
        public string PAGETITLE { get; set; }
        /// <summary>
        /// Nullable, so an entry may have no parent ID set.
        /// </summary>
        public Nullable<int> PARENTMENUID { get; set; }
        public Nullable<int> DISPLAYORDER { get; set; }
        public string URL { get; set; }
        public string IMAGEPATH { get; set; }
        public string ISACTIVE { get; set; }
        public string CREATEDBY { get; set; }
        public Nullable<System.DateTime> CREATEDDATE { get; set; }
        public string ISDISPLAY { get; set; }
        /// <summary>
        /// The list properties are null on a new instance, so they must be assigned before items
        /// are added.
        /// </summary>
        public List<PermissionMaster> PermissionList { get; set; }
        /// <summary>
        /// A single string kept apart from the two lists; nothing here keeps them in step.
        /// </summary>
        public string Permissions { get; set; }
        public List<string> PermissionNameList { get; set; }
    }
}
