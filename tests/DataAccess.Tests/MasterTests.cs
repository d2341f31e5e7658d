/*
 * Integration tests for the simple master-data classes. Each adds a row under a name from Unique,
 * finds its id by that name in the full list, then updates it and checks the status lists and name
 * checks. Sql and Unique come from GeographyTests through the using static line; Sql covers tables
 * the library has no writer for. An empty status passed to a list method returns inactive rows
 * too, and each name check answers true when a row other than the given id holds the name.
 */
using BusinessObject;
using DataAccess.Entities;
using System;
using System.Linq;
using Xunit;
using static DataAccess.Tests.GeographyTests;

namespace DataAccess.Tests
{
    // The simple masters (departments, designations, accounts, segments, product categories and divisions,
    // day types, user types), called as the DMS web site calls them.
    public class MasterTests
    {
        [Fact]
        public void DepartmentIsAddedListedUpdatedAndNameChecked()
        {
            string name = Unique("Department");
            new DepartmentDB().AddDepartment(new DepartmentMaster { DEPARTMENTNAME = name, ISACTIVE = "Y" });
            // Single on the unique name finds the new row's id; the add call is not used for it.
            int id = new DepartmentDB().GetAllDepartment().Single(d => d.DEPARTMENTNAME == name).DEPARTMENT_ID;
            DepartmentMaster department = new DepartmentDB().GetByDepartmentId(id);
            Assert.Contains(new DepartmentDB().GetAllDepartmentByStatus("Y"), d => d.DEPARTMENT_ID == id);

            department.ISACTIVE = "N";
            new DepartmentDB().UpdateDepartment(department);
            Assert.Equal("N", new DepartmentDB().GetByDepartmentId(id).ISACTIVE);
            Assert.DoesNotContain(new DepartmentDB().GetAllDepartmentByStatus("Y"), d => d.DEPARTMENT_ID == id);
            // The empty status lists the now-inactive department too.
            Assert.Contains(new DepartmentDB().GetAllDepartmentByStatus(""), d => d.DEPARTMENT_ID == id);

            // This check answers "taken": true when another row holds the name, false for the row's own name.
            Assert.True(new DepartmentDB().IsDepartmentNameAllow(name, 0));
            // With the department's own id, its name is not counted as taken.
            Assert.False(new DepartmentDB().IsDepartmentNameAllow(name, id));
        }

        [Fact]
        public void DesignationIsAddedListedUpdatedAndNameChecked()
        {
            string name = Unique("Designation");
            new DesignationDB().AddDesignation(new DesignationMaster { DESIGNATIONNAME = name, ISACTIVE = "Y" });
            int id = new DesignationDB().GetAllDesignation().Single(d => d.DESIGNATIONNAME == name).DESIGNATION_ID;
            DesignationMaster designation = new DesignationDB().GetByDesignationId(id);
            Assert.Contains(new DesignationDB().GetAllDesignationByStatus("Y"), d => d.DESIGNATION_ID == id);

            // Unique gives a new name, so the rename cannot clash with another designation.
            designation.DESIGNATIONNAME = Unique("Renamed");
            new DesignationDB().UpdateDesignation(designation);
            Assert.Equal(designation.DESIGNATIONNAME, new DesignationDB().GetByDesignationId(id).DESIGNATIONNAME);
            Assert.True(new DesignationDB().IsDesignationNameAllow(designation.DESIGNATIONNAME, 0));
            Assert.False(new DesignationDB().IsDesignationNameAllow(designation.DESIGNATIONNAME, id));

            // The list for travel norms leaves out designations that already have active norms.
            Assert.Contains(new DesignationDB().GetDesignationListByStatus("Y"), d => d.DESIGNATION_ID == id);
            // A travel-norms header with isactive 'Y' for this designation is enough to drop it
            // from the status list.
            Sql($"insert into dbo.travelnorms_hdr (designationid, isactive) values ({id}, 'Y')");
            Assert.DoesNotContain(new DesignationDB().GetDesignationListByStatus("Y"), d => d.DESIGNATION_ID == id);
        }

        [Fact]
        public void AccountIsAddedListedUpdatedAndNameChecked()
        {
            string name = Unique("Account");
            new AccountDB().AddAccount(new AccountMaster { ACCOUNTNAME = name, ISACTIVE = "Y" });
            int id = new AccountDB().GetAllAccount().Single(a => a.ACCOUNTNAME == name).ACCOUNTID;
            AccountMaster account = new AccountDB().GetByAccountId(id);

            account.ISACTIVE = "N";
            new AccountDB().UpdateAccount(account);
            Assert.Contains(new AccountDB().GetAllAccountByStatus("N"), a => a.ACCOUNTID == id);
            Assert.DoesNotContain(new AccountDB().GetAllAccountByStatus("Y"), a => a.ACCOUNTID == id);
            // The name still counts as taken after the account is made inactive.
            Assert.True(new AccountDB().IsAccountNameAllow(name, 0));
            Assert.False(new AccountDB().IsAccountNameAllow(name, id));
        }

        /// <summary>
        /// Adds a segment with the given status under a unique name and returns the id found by
        /// that name. The default status is "Y".
        /// </summary>
        internal static int NewSegment(string status = "Y")
        {
            string name = Unique("Segment");
            new SegmentDB().AddSegment(new SegmentMaster { SEGMENTNAME = name, ISACTIVE = status, CREATEDDATE = DateTime.Now });
            return new SegmentDB().GetAllSegmentList().Single(s => s.SEGMENTNAME == name).SEGMENT_ID;
        }

        [Fact]
        public void SegmentIsAddedListedAndUpdated()
        {
            int id = NewSegment();
            SegmentMaster segment = new SegmentDB().GetBySegmentId(id);
            Assert.Contains(new SegmentDB().GetAllSegmentByStatus("Y"), s => s.SEGMENT_ID == id);

            segment.ISACTIVE = "N";
            new SegmentDB().UpdateSegment(segment);
            Assert.Equal("N", new SegmentDB().GetBySegmentId(id).ISACTIVE);
            // The inactive segment drops out of the "Y" list.
            Assert.DoesNotContain(new SegmentDB().GetAllSegmentByStatus("Y"), s => s.SEGMENT_ID == id);

            // Main segments (rows that the library does not write) by status; the plant is not used by the code.
            int main = Sql("insert into dbo.cm_mainsegment (mainsegmentname, isactive) values ('Main', 'Y') returning mainsegmentid");
            // The new main segment appears in the "Y" list and, below, is absent from the "N"
            // list.
            Assert.Contains(new SegmentDB().GetAllSegmentByStatus_DMS("Y", 1), s => s.MAINSEGMENTID == main);
            Assert.DoesNotContain(new SegmentDB().GetAllSegmentByStatus_DMS("N", 1), s => s.MAINSEGMENTID == main);
        }

        [Fact]
        public void ProductCategoryIsAddedListedBySegmentAndUpdated()
        {
            // Two segments, so the category can be moved from one to the other.
            int segmentId = NewSegment(), otherSegmentId = NewSegment();
            string name = Unique("Category");
            new ProductCategoryDB().AddProductCategory(new ProductCategoryMaster { SEGMENT_ID = segmentId, CATEGORYNAME = name, ISACTIVE = "Y", CREATEDDATE = DateTime.Now });
            // The segment is new, so the category just added is its only one.
            int id = new ProductCategoryDB().GetProductCategoryBySegmentId(segmentId).Single().PRODUCTCATEGORY_ID;
            Assert.Contains(new ProductCategoryDB().GetAllProductCategoryList(), c => c.PRODUCTCATEGORY_ID == id);
            Assert.Contains(new ProductCategoryDB().GetAllProductCategoryByStatus("Y"), c => c.PRODUCTCATEGORY_ID == id);

            ProductCategoryMaster category = new ProductCategoryDB().GetByProductCategoryId(id);
            category.SEGMENT_ID = otherSegmentId;
            category.ISACTIVE = "N";
            // A single update both moves the category to the other segment and deactivates it.
            new ProductCategoryDB().UpdateProductCategory(category);
            Assert.Empty(new ProductCategoryDB().GetProductCategoryBySegmentId(segmentId));
            // The name survives the move, now listed under the other segment.
            Assert.Equal(name, new ProductCategoryDB().GetProductCategoryBySegmentId(otherSegmentId).Single().CATEGORYNAME);
            Assert.DoesNotContain(new ProductCategoryDB().GetAllProductCategoryByStatus("Y"), c => c.PRODUCTCATEGORY_ID == id);
        }

        [Fact]
        public void ProductDivisionIsAddedListedAndUpdated()
        {
            string name = Unique("Division");
            new ProductDivisionDB().AddProductDivision(new ProductDivisionMaster { PRODUCTDIVISIONNAME = name, ISACTIVE = "Y", CREATEDDATE = DateTime.Now });
            int id = new ProductDivisionDB().GetAllProductDivisionList().Single(d => d.PRODUCTDIVISIONNAME == name).PRODUCTDIVISION_ID;
            ProductDivisionMaster division = new ProductDivisionDB().GetByProductDivisionId(id);
            Assert.Contains(new ProductDivisionDB().GetAllProductDivisionByStatus("Y"), d => d.PRODUCTDIVISION_ID == id);

            division.ISACTIVE = "N";
            new ProductDivisionDB().UpdateProductDivision(division);
            Assert.Equal("N", new ProductDivisionDB().GetByProductDivisionId(id).ISACTIVE);
            Assert.DoesNotContain(new ProductDivisionDB().GetAllProductDivisionByStatus("Y"), d => d.PRODUCTDIVISION_ID == id);
        }

        [Fact]
        public void DaytypeIsAddedListedAndUpdatedBesideMarketVisitTypes()
        {
            string name = Unique("Daytype");
            // Daytypes use Insert and Update rather than Add names. The row starts with
            // ISCITYDISPLAY "Y", so the change below is visible.
            new DaytypeDB().Insert(new DaytypeMaster { DAYTYPENAME = name, ISACTIVE = "Y", ISCITYDISPLAY = "Y" });
            int id = new DaytypeDB().GetAllGetBydaytype().Single(d => d.DAYTYPENAME == name).DAYTYPE_ID;
            DaytypeMaster daytype = new DaytypeDB().GetBydaytypeId(id);
            daytype.ISCITYDISPLAY = "N";
            new DaytypeDB().Update(daytype);
            Assert.Equal("N", new DaytypeDB().GetBydaytypeId(id).ISCITYDISPLAY);

            // Market visit types (rows that the library does not write): only the active ones.
            string visit = Unique("Visit");
            int active = Sql($"insert into dbo.mst_marketvisittype (typename, is_active) values ('{visit}', 'Y') returning id");
            // The inactive twin has the same name and should be filtered out.
            Sql($"insert into dbo.mst_marketvisittype (typename, is_active) values ('{visit}', 'N') returning id");
            // Only the active row's id comes back among rows with this name.
            Assert.Equal(new[] { active }, new DaytypeDB().GetAllMarketVisitType().Where(v => v.TYPENAME == visit).Select(v => v.ID));
        }

        [Fact]
        public void UserTypeIsAddedAndListedByStatus()
        {
            string name = Unique("UserType");
            // Added as inactive, so it must show under "N" and not under "Y".
            new UserTypeDB().AddUserType(new UserTypeMaster { USERTYPE_NAME = name, CODE = "U", ISACTIVE = "N" });
            int id = new UserTypeDB().GetAllUserType().Single(u => u.USERTYPE_NAME == name).USERTYPE_ID;
            Assert.Contains(new UserTypeDB().GetAllUserTypeByStatus("N"), u => u.USERTYPE_ID == id);
            Assert.DoesNotContain(new UserTypeDB().GetAllUserTypeByStatus("Y"), u => u.USERTYPE_ID == id);
        }
    }
}
