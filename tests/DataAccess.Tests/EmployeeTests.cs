/*
 * Tests the employee, approval hierarchy, menu permission and mail classes against a PostgreSQL
 * database. Reference rows that these classes do not write are inserted with raw SQL through Sql,
 * and employees are added through EmployeeDB. Names, codes and statuses come from
 * GeographyTests.Unique, so a test can pick its own rows out of shared tables. Each test then
 * reads data back through the classes and compares IDs, names, flags and counts.
 */
using BusinessObject;
using DataAccess.Entities;
using Npgsql;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Xunit;

namespace DataAccess.Tests
{
    // Employees, the approval hierarchy, menus, permissions and mails, called as the DMS web site calls them.
    public class EmployeeTests
    {
        // Runs plain SQL for reference rows that these classes do not write; returns the first value.
        internal static int Sql(string sql, params object[] values)
        {
            // Uses the "DraledexEntities" connection string from configuration and opens a
            // separate connection for each call, disposed when the call ends.
            using (var connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["DraledexEntities"].ConnectionString))
            using (var command = new NpgsqlCommand(sql, connection))
            {
                connection.Open();
                // Values are bound as p0, p1 and so on, matching @p0 and @p1 in the SQL text. A
                // null becomes DBNull, so NewUser(null) stores a user with no employee.
                for (int i = 0; i < values.Length; i++) command.Parameters.AddWithValue("p" + i, values[i] ?? DBNull.Value);
                object result = command.ExecuteScalar();
                // Gives 0 when the result is not an int. For example, an insert without
                // "returning" yields no value, so callers that ignore the result still get 0.
                return result is int id ? id : 0;
            }
        }

        internal static int NewPlant() =>
            Sql("insert into dbo.cm_plant (org_id, plantcode, plantdesc, isactive, createddate) values (1, 'P', @p0, 'Y', now()) returning plant_id", GeographyTests.Unique("Plant"));

        /// <summary>
        /// The code is unique, while the employee is optional, and several tests pass null.
        /// </summary>
        internal static int NewUser(int? empId) =>
            Sql("insert into dbo.adm_user (emp_id, usercode, isactive) values (@p0, @p1, 'Y') returning user_id", empId, GeographyTests.Unique("user"));

        internal static int NewEmployee(int plantId, int? departmentId = null, string email = null)
        {
            string code = GeographyTests.Unique("E");
            new EmployeeDB().AddEmployee(
                new EmployeeMaster { EMPCODE = code, EMPNAME = "Emp " + code, PLANT_ID = plantId, DEPARTMENT_ID = departmentId, EMAIL = email, ISACTIVE = "Y", CREATEDDATE = DateTime.Now },
                new List<Employee_Address> { new Employee_Address { ADDRESSTYPE = "Registered", ADDRESS = "1 Main Road" } });
            // The new EMP_ID is found again by its unique code. Single() throws unless exactly one
            // employee has that code.
            return new EmployeeDB().GetAllEmployee().Single(e => e.EMPCODE == code).EMP_ID;
        }

        [Fact]
        public void EmployeeIsAddedWithAddressUpdatedAndRead()
        {
            int dept = Sql("insert into dbo.cm_department (departmentname, isactive) values ('Sales', 'Y') returning department_id");
            string email = GeographyTests.Unique("mail") + "@x.in";
            int id = NewEmployee(NewPlant(), dept, email);

            EmployeeMaster emp = new EmployeeDB().GetByEmployeeId(id);
            Employee_Address address = new EmployeeDB().GetEmployeeAddressByEmpId(id);
            Assert.Equal("1 Main Road", address.ADDRESS);
            // The employee detail is expected to carry the department's name, not just its ID.
            Assert.Equal("Sales", new EmployeeDB().GetEmpDtlByEmployeeId(id).DepartmentName);
            Assert.Equal(id, new EmployeeDB().GetByEmailId(email).EMP_ID);

            // An update of detached objects changes the employee and its address.
            emp.EMPNAME = "Renamed";
            // Setting ISACTIVE to "N" moves the employee from the "Y" status list to the "N" list,
            // as the last two asserts check.
            emp.ISACTIVE = "N";
            address.ADDRESS = "2 Hill Road";
            new EmployeeDB().UpdateEmployee(emp, new List<Employee_Address> { address });
            Assert.Equal("Renamed", new EmployeeDB().GetByEmployeeId(id).EMPNAME);
            Assert.Equal("2 Hill Road", new EmployeeDB().GetEmployeeAddressByEmpId(id).ADDRESS);
            Assert.Contains(new EmployeeDB().GetAllEmployeeByStatus("N"), e => e.EMP_ID == id);
            Assert.DoesNotContain(new EmployeeDB().GetAllEmployeeByStatus("Y"), e => e.EMP_ID == id);
        }

        [Fact]
        public void EmployeesAreListedByPlantDepartmentAndDealerArea()
        {
            int plant = NewPlant();
            int dept = Sql("insert into dbo.cm_department (departmentname, isactive) values ('Service', 'Y') returning department_id");
            // Both employees share the department but sit on different plants, which separates the
            // listing by plant from the listing by department.
            int mine = NewEmployee(plant, dept), other = NewEmployee(NewPlant(), dept);
            int user = NewUser(mine);

            // Given the user, the list is expected to hold employees of the user's plant only.
            List<EmployeeMaster> byPlant = new EmployeeDB().GetAllEmployeeList(user);
            Assert.Contains(byPlant, e => e.EMP_ID == mine && e.DepartmentName == "Service");
            Assert.DoesNotContain(byPlant, e => e.EMP_ID == other);
            // The IDs are sorted because the order of the department list is not asserted.
            Assert.Equal(new[] { mine, other }, new EmployeeDB().GetAllEmpDetailByDeptId(dept).Select(e => e.EMP_ID).OrderBy(i => i));

            // The employee whose user covers the dealer's city is found, by department or with none given.
            int city = Sql("insert into dbo.cm_city (cityname, isactive) values ('Pune', 'Y') returning city_id");
            // The dealer belongs to the user's plant, and its address puts it in the new city that
            // the user's area covers.
            int dealer = Sql("insert into dbo.adm_dealer (dealername, plant_id, isactive) values ('D', @p0, 'Y') returning dealer_id", plant);
            Sql("insert into dbo.adm_dealer_address (dealer_id, pin_id, city_id) values (@p0, 0, @p1)", dealer, city);
            Sql("insert into dbo.adm_user_area (city_id, user_id, isactive) values (@p0, @p1, 'Y')", city, user);
            // "DEALER" takes a dealer ID and "CITY" a city ID. A null department filters nothing,
            // and a department ID with no employees gives an empty list.
            Assert.Equal(new[] { mine }, new EmployeeDB().GetAllEmployeeOfDealerArea(dealer, "DEALER", dept).Select(e => e.EMP_ID));
            Assert.Equal(new[] { mine }, new EmployeeDB().GetAllEmployeeOfDealerArea(city, "CITY", null).Select(e => e.EMP_ID));
            Assert.Empty(new EmployeeDB().GetAllEmployeeOfDealerArea(dealer, "DEALER", dept + 1000));
        }

        [Fact]
        public void DuplicateEmployeeNumbersAreFound()
        {
            int id = NewEmployee(NewPlant());
            EmployeeMaster emp = new EmployeeDB().GetByEmployeeId(id);
            // Each checked field gets a unique value, so only this employee can hold it.
            emp.MOBILENUMBER = GeographyTests.Unique("9"); emp.EMAIL = GeographyTests.Unique("m"); emp.BANKACNO = GeographyTests.Unique("b");
            emp.PFNO = GeographyTests.Unique("pf"); emp.PANNO = GeographyTests.Unique("pan");
            // An empty address list updates the employee alone.
            new EmployeeDB().UpdateEmployee(emp, new List<Employee_Address>());

            // Each check answers true when another employee holds the number, false for the holder itself.
            var db = new EmployeeDB();
            var checks = new Func<int, bool>[]
            {
                other => db.IsEmployeeNameAllow(emp.EMPCODE, other), other => db.IsEmployeeMobileNumberAllow(emp.MOBILENUMBER, other),
                other => db.IsEmployeeEmailAllow(emp.EMAIL, other), other => db.IsEmployeeBankACNoAllow(emp.BANKACNO, other),
                other => db.IsEmployeePFNoAllow(emp.PFNO, other), other => db.IsEmployeePANNoAllow(emp.PANNO, other),
            };
            // With 0 as the excluded ID, the employee's own values count as taken, so every check
            // answers true.
            Assert.All(checks, check => Assert.True(check(0)));
            // With the holder's own ID excluded, no other employee has the values, so every check
            // answers false.
            Assert.All(checks, check => Assert.False(check(id)));
        }

        [Fact]
        public void ApprovalHierarchyGivesFieldRolesToUsers()
        {
            int fnc = Sql("insert into dbo.mst_approval_fnc (code, name) values ('X', @p0) returning fnc_id", GeographyTests.Unique("Fnc"));
            // Creates level 1 of the new function with the role "RM".
            Sql("insert into dbo.mst_approval_hdr (fnc_id, field_role, approvallevel, isactive) values (@p0, 'RM', 1, 'Y')", fnc);
            int a = NewUser(null), b = NewUser(null), c = NewUser(null);

            // The level's role is renamed and two users are given it.
            new FieldRoleHierDB().AddFieldRoleHier(fnc, "ZM", "RM", a + "," + b, "tester");
            Assert.Equal(1, new FieldRoleHierDB().GetByFieldRole(fnc, "ZM").APPROVALLEVEL);
            Assert.StartsWith("Fnc", new FieldRoleHierDB().GetByFNCID(fnc).NAME);
            Assert.Equal(new[] { a, b }, new FieldRoleHierDB().GetAllFieldRoleHier().Where(h => h.FNC_ID == fnc && h.FIELD_ROLE == "ZM").Select(h => h.USER_ID));
            // "ASSIGNED" lists the role's users, and "AVAILABLE" lists users without it, so c is
            // available and a is not.
            Assert.Equal(new[] { a, b }, new FieldRoleHierDB().GetAllUserList(fnc, "ZM", "ASSIGNED").Select(u => u.USER_ID).OrderBy(i => i));
            List<UserMaster> available = new FieldRoleHierDB().GetAllUserList(fnc, "ZM", "AVAILABLE");
            Assert.Contains(available, u => u.USER_ID == c);
            Assert.DoesNotContain(available, u => u.USER_ID == a);

            // Given again with one user, the other loses the role.
            new FieldRoleHierDB().AddFieldRoleHier(fnc, "ZM", "ZM", b.ToString(), "tester");
            Assert.Equal(new[] { b }, new FieldRoleHierDB().GetAllUserList(fnc, "ZM", "ASSIGNED").Select(u => u.USER_ID));
        }

        [Fact]
        public void MenusAreListedWithTheirPermissionsByStatusAndUser()
        {
            string name = GeographyTests.Unique("Menu");
            int menu = Sql("insert into dbo.mst_menu (menuname, displayorder, isactive) values (@p0, 1, 'Y') returning menu_id", name);
            int other = Sql("insert into dbo.mst_menu (menuname, displayorder, isactive) values (@p0, 2, 'Y') returning menu_id", name + "b");
            int view = Sql("insert into dbo.mst_permission (permissionname, isactive) values ('View', 'Y') returning permission_id");
            int edit = Sql("insert into dbo.mst_permission (permissionname, isactive) values ('Edit', 'Y') returning permission_id");
            // One multi-row insert links both permissions to the first menu only. It has no
            // "returning", so Sql gives 0.
            Sql("insert into dbo.mst_menu_permission (menu_id, permission_id) values (@p0, @p1), (@p0, @p2)", menu, view, edit);
            int user = NewUser(null);
            int userMenu = Sql("insert into dbo.adm_user_menu (user_id, menu_id) values (@p0, @p1) returning user_menu_id", user, menu);
            Sql("insert into dbo.adm_usermenu_permission (user_menu_id, permission_id) values (@p0, @p1), (@p0, @p2)", userMenu, view, edit);

            Assert.Equal(new[] { "Edit", "View" }, new PermissionDB().GetPermissionByMenuid(menu).Select(p => p.PERMISSIONNAME).OrderBy(p => p));
            MenuMaster byStatus = new MenuDB().GetAllMenuByStatus("Y").Single(m => m.MENU_ID == menu);
            Assert.Equal(2, byStatus.PermissionList.Count);

            // Only menus assigned to the user are listed, so Single() also proves that the second
            // menu is left out.
            MenuMaster mine = new MenuDB().GetMenuListByUserId(user).Single();
            Assert.Equal(menu, mine.MENU_ID);
            // No sorting is applied, so the permission names must already come back in the order
            // Edit, View.
            Assert.Equal(new[] { "Edit", "View" }, mine.PermissionNameList);
            List<MenuMaster> all = new MenuDB().GetAllMenuListByUserId(user);
            // The full list also holds unassigned menus: their Permissions value is null, while an
            // assigned menu gets its permission names joined with a comma.
            Assert.Null(all.Single(m => m.MENU_ID == other).Permissions);
            Assert.Equal("Edit,View", all.Single(m => m.MENU_ID == menu).Permissions);
        }

        [Fact]
        public void WaitingMailsAreListedAndMarkedSent()
        {
            // A unique status keeps other waiting mails out of this test's lists.
            string status = GeographyTests.Unique("W");
            int mail = Sql("insert into dbo.cm_smsmail_mail (event_id, tomailid, mailsubject, mailstatus, haedervalue) values (1, 'a@x.in', 'Hi', @p0, 'H') returning smsmail_id", status);

            List<SmsMailMaster> waiting = new MailManagerDB().GetAllSmsMailByStatus(status);
            Assert.Equal(new[] { mail }, waiting.Select(m => m.SMSMAIL_ID));
            // After the sent status is set, the mail leaves the waiting list and appears only
            // under the new status, with its subject and header value intact.
            new MailManagerDB().UpdateSentMailStatus(waiting, status + "S");
            Assert.Empty(new MailManagerDB().GetAllSmsMailByStatus(status));
            SmsMailMaster sent = new MailManagerDB().GetAllSmsMailByStatus(status + "S").Single();
            Assert.Equal("Hi", sent.MAILSUBJECT);
            Assert.Equal("H", sent.HAEDERVAlUE);
        }
    }
}
