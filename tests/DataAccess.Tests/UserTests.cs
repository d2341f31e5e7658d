/*
 * Exercises UserDB, RoleDB and UserAreaDB against the PostgreSQL database through Npgsql.
 * Reference rows that no data class writes are inserted with raw SQL. Users are built through
 * EmployeeDB and UserDB with unique codes. Each test makes its own plants, menus, employees and
 * users, so tests do not rely on each other's rows. Menu and permission pairs are compared as one
 * sorted string. NewGeography builds a small country-to-city tree, which the user-area tests
 * filter in different ways.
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
    // Users, roles and user areas, called as the DMS web site and app call them.
    public class UserTests
    {
        // Plain SQL for reference rows that no method writes (plants, menus, permissions, notifications...).
        internal static int Sql(string sql)
        {
            // A new connection is opened for each statement and disposed when the using block
            // ends. The connection string is read from the app config by name.
            using (var connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["DraledexEntities"].ConnectionString))
            {
                connection.Open();
                // ExecuteScalar returns the first column of the first row, which is the id from a
                // returning clause in every call here.
                return Convert.ToInt32(new NpgsqlCommand(sql, connection).ExecuteScalar());
            }
        }

        /// <summary>
        /// Organization 1 with code 'P' plus six hex characters from a new GUID. The later check
        /// that PLANTCODE starts with "P" rests on this prefix.
        /// </summary>
        internal static int NewPlant() =>
            Sql("insert into dbo.cm_plant (org_id, plantcode, isactive, createddate) values (1, 'P" + Guid.NewGuid().ToString("N").Substring(0, 6) + "', 'Y', now()) returning plant_id");

        internal static int NewMenu() => Sql("insert into dbo.mst_menu (menuname, isactive) values ('Menu', 'Y') returning menu_id");

        internal static int NewPermission() => Sql("insert into dbo.mst_permission (permissionname, isactive) values ('Perm', 'Y') returning permission_id");

        /// <summary>
        /// plantId null makes an employee with no plant. The user-list test needs that for a user
        /// who sees all plants. The name is "Name " plus the code.
        /// </summary>
        internal static int NewEmployee(int? plantId, int? departmentId = null)
        {
            string code = Unique("E");
            new EmployeeDB().AddEmployee(new EmployeeMaster { EMPCODE = code, EMPNAME = "Name " + code, PLANT_ID = plantId, DEPARTMENT_ID = departmentId, ISACTIVE = "Y" }, new List<Employee_Address>());
            return new EmployeeDB().GetAllEmployee().Single(e => e.EMPCODE == code).EMP_ID;
        }

        /// <summary>
        /// A null menus becomes an empty list for AddUser. The user is read back by code so the
        /// caller gets its database id.
        /// </summary>
        internal static UserMaster NewUser(int? empId, List<MenuPermissionMapMaster> menus = null, string password = "secret", int? roleId = null)
        {
            string code = Unique("u");
            new UserDB().AddUser(new UserMaster { USERCODE = code, PASSWORD = password, EMP_ID = empId, ROLEID = roleId, ISACTIVE = "Y" }, menus ?? new List<MenuPermissionMapMaster>());
            return new UserDB().GetByUserCode(code);
        }

        static string Unique(string prefix) => GeographyTests.Unique(prefix);

        static MenuPermissionMapMaster Map(int menuId, int permissionId) => new MenuPermissionMapMaster { MENU_ID = menuId, PERMISSION_ID = permissionId };

        /// <summary>
        /// Builds a canonical string of menu:permission pairs, sorted by menu and then by
        /// permission, so a comparison ignores row order. For example, (m1, p2), (m1, p1), (m2, 0)
        /// becomes "m1:p1,m1:p2,m2:0".
        /// </summary>
        static string Pairs(IEnumerable<MenuPermissionMapMaster> list) => string.Join(",", list.OrderBy(p => p.MENU_ID).ThenBy(p => p.PERMISSION_ID).Select(p => p.MENU_ID + ":" + p.PERMISSION_ID));

        [Fact]
        public void UserIsAddedWithMenusEditedAndChecked()
        {
            int m1 = NewMenu(), m2 = NewMenu(), p1 = NewPermission(), p2 = NewPermission();
            // Only m1 with p1 is registered as a menu permission. The read-back then gives that
            // pair a real MENU_PERMISSION_ID.
            Sql($"insert into dbo.mst_menu_permission (menu_id, permission_id) values ({m1}, {p1}) returning menu_permission_id");
            int empId = NewEmployee(null);
            // Map(m2, 0) is a menu with no permission, and it reads back with permission 0.
            UserMaster user = NewUser(empId, new List<MenuPermissionMapMaster> { Map(m1, p1), Map(m1, p2), Map(m2, 0) });

            UserMaster read = new UserDB().GetByUserId(user.USER_ID);
            Assert.Equal($"{m1}:{p1},{m1}:{p2},{m2}:0", Pairs(read.MenuPermissionList));
            Assert.True(read.MenuPermissionList.Single(p => p.PERMISSION_ID == p1).MENU_PERMISSION_ID > 0);
            Assert.Contains(new UserDB().GetAllUser(), u => u.USER_ID == user.USER_ID);

            // An edit replaces the menus; without a menu list it keeps them.
            user.ISACTIVE = "N";
            new UserDB().UpdateUser(user, new List<MenuPermissionMapMaster> { Map(m2, p2) });
            Assert.Equal($"{m2}:{p2}", Pairs(new UserDB().GetByUserId(user.USER_ID).MenuPermissionList));
            Assert.DoesNotContain(new UserDB().GetAllUserByStatus("Y"), u => u.USER_ID == user.USER_ID);
            Assert.Contains(new UserDB().GetAllUserByStatus("N"), u => u.USER_ID == user.USER_ID);
            new UserDB().UpdateUser(user, null);
            Assert.Equal($"{m2}:{p2}", Pairs(new UserDB().GetByUserId(user.USER_ID).MenuPermissionList));

            // Duplicate checks: a code or employee taken by another user is found, the user's own passes.
            Assert.True(new UserDB().IsUserNameAllow(user.USERCODE, 0));
            Assert.False(new UserDB().IsUserNameAllow(user.USERCODE, user.USER_ID));
            Assert.True(new UserDB().IsDealerEmpExist("EMPLOYEE", empId, 0, 0));
            Assert.False(new UserDB().IsDealerEmpExist("EMPLOYEE", empId, 0, user.USER_ID));
        }

        [Fact]
        public void PasswordsAndResetTokensAreChecked()
        {
            UserMaster user = NewUser(null, password: "right-pass");
            // ValidateUser returns the user for a matching password and null otherwise. The
            // upper-case attempt shows the match is case sensitive.
            Assert.Equal(user.USER_ID, new UserDB().ValidateUser(user.USERCODE, "right-pass").USER_ID);
            Assert.Null(new UserDB().ValidateUser(user.USERCODE, "wrong-pass"));
            Assert.Null(new UserDB().ValidateUser(user.USERCODE, "RIGHT-PASS"));

            // A forgotten password sets a new one and a token that finds the user.
            user.PASSWORD = "new-pass";
            user.PASSWORDRESETTOKEN = "tok" + user.USER_ID;
            user.PASSWORDRESETEXPIRTION = DateTime.Now.AddHours(1);
            // UpdateForgotPassword stores the new password, the token and its expiry together. The
            // old password stops working.
            new UserDB().UpdateForgotPassword(user);
            Assert.Equal(user.USER_ID, new UserDB().GetUserByUserNameAndToken(user.USERCODE, "tok" + user.USER_ID).USER_ID);
            Assert.Null(new UserDB().GetUserByUserNameAndToken(user.USERCODE, "other"));
            Assert.Null(new UserDB().ValidateUser(user.USERCODE, "right-pass"));
            Assert.NotNull(new UserDB().ValidateUser(user.USERCODE, "new-pass"));

            // A password used before is refused, a new one allowed.
            new UserDB().AddUserPassword(new UserPasswordMaster { USERID = user.USER_ID, PASSWORD = "new-pass", CREATEDDATE = DateTime.Now });
            // IsUserPasswordAllow is false for a password already stored in the user's password
            // history, and true for one not there.
            Assert.False(new UserDB().IsUserPasswordAllow("new-pass", user.USER_ID));
            Assert.True(new UserDB().IsUserPasswordAllow("fresh-pass", user.USER_ID));
        }

        [Fact]
        public void UsersAreListedByTheirPlant()
        {
            int plantA = NewPlant(), plantB = NewPlant();
            UserMaster a1 = NewUser(NewEmployee(plantA)), a2 = NewUser(NewEmployee(plantA)), b1 = NewUser(NewEmployee(plantB));

            // Both lists are read for a user in plantA and must hold exactly that plant's users
            // among those made here.
            foreach (var list in new[] { new UserDB().GetAllUserList(a1.USER_ID), new UserDB().GetAllEmployeeUserList(a1.USER_ID) })
            {
                Assert.Contains(list, u => u.USER_ID == a1.USER_ID && u.USERCODE == a1.USERCODE);
                Assert.Contains(list, u => u.USER_ID == a2.USER_ID);
                Assert.DoesNotContain(list, u => u.USER_ID == b1.USER_ID);
            }
            // A user without a plant (no employee) sees every user, but only employees in the employee list.
            UserMaster admin = NewUser(null);
            Assert.Contains(new UserDB().GetAllUserList(admin.USER_ID), u => u.USER_ID == b1.USER_ID);
            Assert.Contains(new UserDB().GetAllEmployeeUserList(admin.USER_ID), u => u.USER_ID == b1.USER_ID);
            Assert.DoesNotContain(new UserDB().GetAllEmployeeUserList(admin.USER_ID), u => u.USER_ID == admin.USER_ID);
        }

        [Fact]
        public void AttendanceIsMarkedAndReadForToday()
        {
            UserMaster user = NewUser(null), other = NewUser(null);
            new UserDB().MarkAttendance(new EmpAttendanceMaster { USERID = user.USER_ID, CHECKINTIME = DateTime.Now, CHECKINADDRESS = "Gate", CREATEDDATE = DateTime.Now });
            // Only a row for today is returned. A user with no check-in today gets null.
            EmpAttendanceMaster today = new UserDB().GetTodayEmpAttendanceByID(user.USER_ID);
            Assert.Equal("Gate", today.CHECKINADDRESS);
            Assert.Null(new UserDB().GetTodayEmpAttendanceByID(other.USER_ID));

            // Marking again with the row's id checks out on that row.
            today.CHECKOUTTIME = DateTime.Now;
            today.CHECKOUTADDRESS = "Home";
            // EMPATTID is now set from the read, so this call fills in the checkout on the same
            // row.
            new UserDB().MarkAttendance(today);
            EmpAttendanceMaster after = new UserDB().GetTodayEmpAttendanceByID(user.USER_ID);
            Assert.Equal(today.EMPATTID, after.EMPATTID);
            Assert.Equal("Home", after.CHECKOUTADDRESS);
        }

        [Fact]
        public void NotificationsAppVersionAndLocationsAreRead()
        {
            string text = Unique("Note");
            // One notification dated a day back and one a day ahead, so their order in the list is
            // known.
            int older = Sql($"insert into dbo.mst_notification (description, createddate) values ('{text} old', now() - interval '1 day') returning id");
            int newer = Sql($"insert into dbo.mst_notification (description, createddate) values ('{text} new', now() + interval '1 day') returning id");
            List<NotificationMaster> notes = new UserDB().GetAllNotification();
            Assert.Equal(text + " new", notes.Single(n => n.ID == newer).DESCRIPTION);
            // The list comes newest first by created date.
            Assert.True(notes.FindIndex(n => n.ID == newer) < notes.FindIndex(n => n.ID == older));

            Sql("insert into dbo.mst_appversion (app_version) values (1.5) returning id");
            Sql("insert into dbo.mst_appversion (app_version) values (2.25) returning id");
            // Expects 2.25, the later and the larger of the two rows inserted.
            Assert.Equal(2.25m, new UserDB().GetAppVersion().APP_VERSION);

            UserMaster user = NewUser(null);
            // Latitude and longitude are stored as text, and read back as the same strings.
            int loc = Sql($"insert into dbo.user_lat_long (user_id, latitude, longitude) values ({user.USER_ID}, '18.5', '73.8') returning loc_id");
            UserLatLongMaster read = new UserDB().getUserLocByLocId(loc);
            Assert.Equal(user.USER_ID, read.USER_ID);
            Assert.Equal("73.8", read.LONGITUDE);
        }

        [Fact]
        public void VisitsAreCountedPerPlanDate()
        {
            UserMaster user = NewUser(null), other = NewUser(null);
            DateTime day1 = DateTime.Today.AddDays(-3), day2 = DateTime.Today.AddDays(-1);
            // Adds a plan header for the user and day, then finds its PLANID through
            // GetExistingDsrForDate.
            int Plan(UserMaster u, DateTime day)
            {
                new DSR_HDRMDB().Insert(new DSR_HDRMaster { PLANDATE = day, CREATERID = u.USER_ID, PLANCODE = "DSR" });
                return new DSR_HDRMDB().GetExistingDsrForDate(day, u.USER_ID).PLANID;
            }
            // planned "Y" marks a planned visit. A check-in time marks a visit as completed.
            void Visit(int planId, string planned, DateTime? checkIn) =>
                new DSR_DTLDB().Insert(new DSR_DTLMaster { PLANID = planId, IS_PALNNEDVISIT = planned, CHECKINTIME = checkIn });
            int plan1 = Plan(user, day1), plan2 = Plan(user, day2), otherPlan = Plan(other, day2);
            Visit(plan1, "Y", day1.AddHours(10));
            Visit(plan1, "Y", null);
            Visit(plan1, "N", day1.AddHours(12));
            Visit(plan2, "Y", day2.AddHours(9));
            Visit(otherPlan, "Y", null);

            List<VisitCountMaster> all = new UserDB().visitCountByUserId(user.USER_ID, null, null);
            Assert.Equal(new[] { day1, day2 }, all.Select(v => v.PLANDATE.Value));
            VisitCountMaster first = all[0];
            // The day1 plan has three visits: two planned, one unplanned, and two with a check-in.
            Assert.Equal((3, 2, 1, 2), (first.TOTALVISIT, first.PLANNEDVISIT, first.UNPLANNEDVISIT, first.COMPLETEDVISIT));
            Assert.Equal(1, all[1].TOTALVISIT);

            // The dates bound the plan dates, whole days included.
            List<VisitCountMaster> bounded = new UserDB().visitCountByUserId(user.USER_ID, day2.AddHours(15), day2.AddHours(1));
            Assert.Equal(new[] { day2 }, bounded.Select(v => v.PLANDATE.Value));
        }

        [Fact]
        public void OfficialAndUserInfoAreRead()
        {
            string dept = Unique("Dept");
            new DepartmentDB().AddDepartment(new DepartmentMaster { DEPARTMENTNAME = dept, ISACTIVE = "Y" });
            int deptId = new DepartmentDB().GetAllDepartment().Single(d => d.DEPARTMENTNAME == dept).DEPARTMENT_ID;
            int plant = NewPlant();
            string roleName = Unique("Role");
            new RoleDB().AddRole(new RoleMaster { ROLENAME = roleName, ISACTIVE = "Y" }, new List<MenuPermissionMapMaster>());
            int roleId = new RoleDB().GetRoleList().Single(r => r.ROLENAME == roleName).ROLE_ID;
            int empId = NewEmployee(plant, deptId);
            // The role goes on the user and the department on the employee, so both reach the
            // joined reads below.
            UserMaster user = NewUser(empId, roleId: roleId);

            OfficialInfo official = Assert.Single(new UserDB().GetOfficialInfoByUserId(user.USER_ID));
            Assert.Equal((empId, dept), (official.EMP_ID, official.DEPARTMENTNAME));
            Assert.StartsWith("P", official.PLANTCODE);
            Assert.StartsWith("Name E", official.EMPNAME);

            UserInfo info = new UserDB().GetUserInfoByuserId(user.USER_ID);
            Assert.Equal((user.USERCODE, roleName, official.EMPNAME), (info.USERCODE, info.ROLENAME, info.NAME));
            // A user with no employee has no official info, which gives an empty list rather than
            // null.
            Assert.Empty(new UserDB().GetOfficialInfoByUserId(NewUser(null).USER_ID));
        }

        [Fact]
        public void RoleIsAddedEditedListedAndDeleted()
        {
            int m1 = NewMenu(), m2 = NewMenu(), p1 = NewPermission();
            string name = Unique("Role");
            new RoleDB().AddRole(new RoleMaster { ROLENAME = name, ISACTIVE = "Y" }, new List<MenuPermissionMapMaster> { Map(m1, p1), Map(m2, 0) });
            RoleMaster listed = new RoleDB().GetRoleList().Single(r => r.ROLENAME == name);
            RoleMaster role = new RoleDB().GetByRoleId(listed.ROLE_ID);
            Assert.Equal($"{m1}:{p1},{m2}:0", Pairs(role.MenuPermissionList));
            Assert.Contains(new RoleDB().GetallActiveRole(), r => r.ROLE_ID == role.ROLE_ID);

            // An edit replaces the menus.
            role.ISACTIVE = "N";
            new RoleDB().UpdateRole(role, new List<MenuPermissionMapMaster> { Map(m2, p1) });
            Assert.Equal($"{m2}:{p1}", Pairs(new RoleDB().GetByRoleId(role.ROLE_ID).MenuPermissionList));
            Assert.DoesNotContain(new RoleDB().GetallActiveRole(), r => r.ROLE_ID == role.ROLE_ID);
            // A map with only MENU_ID set has PERMISSION_ID 0 by default, so it reads back as
            // "m1:0".
            new RoleDB().UpdateRole(role, new List<MenuPermissionMapMaster> { new MenuPermissionMapMaster { MENU_ID = m1 } });
            Assert.Equal($"{m1}:0", Pairs(new RoleDB().GetByRoleId(role.ROLE_ID).MenuPermissionList));

            // The name check finds a duplicate name and lets the role's own name pass.
            Assert.True(new RoleDB().IsRoleNameAllow(name, 0));
            // Same convention as IsUserNameAllow: true means another role holds the name.
            Assert.False(new RoleDB().IsRoleNameAllow(name, role.ROLE_ID));

            new RoleDB().DeleteRole(role);
            Assert.DoesNotContain(new RoleDB().GetRoleList(), r => r.ROLE_ID == role.ROLE_ID);
        }

        [Fact]
        public void RoleEditWithNoMenuSavesTheRole()
        {
            string name = Unique("Role");
            new RoleDB().AddRole(new RoleMaster { ROLENAME = name, ISACTIVE = "Y" }, new List<MenuPermissionMapMaster>());
            RoleMaster role = new RoleDB().GetRoleList().Single(r => r.ROLENAME == name);
            role.ROLENAME = Unique("Renamed");
            role.ROLEDESCRIPTION = "Sales";
            role.ISACTIVE = "N";
            // An empty menu list must still save the role's own fields.
            new RoleDB().UpdateRole(role, new List<MenuPermissionMapMaster>());
            RoleMaster saved = new RoleDB().GetByRoleId(role.ROLE_ID);
            Assert.Equal((role.ROLENAME, "Sales", "N"), (saved.ROLENAME, saved.ROLEDESCRIPTION, saved.ISACTIVE));
        }

        // country -> zone (state A) -> states A, B -> districts a1, a2 (A), b (B) -> territory (a2, b) -> a city a district.
        internal class Geography
        {
            public int Country, Zone, StateA, StateB, Territory, DistrictA1, DistrictA2, DistrictB, CityA1, CityA2, CityB;
        }

        /// <summary>
        /// The zone holds only StateA. The territory holds DistrictA2 and DistrictB. Each district
        /// gets exactly one city, so Single() on a district's cities finds it. The country is new,
        /// so only this zone and territory belong to it.
        /// </summary>
        internal static Geography NewGeography()
        {
            var g = new Geography { Country = GeographyTests.NewCountry() };
            g.StateA = GeographyTests.NewState(g.Country);
            g.StateB = GeographyTests.NewState(g.Country);
            new ZoneDB().Insert(new ZoneMaster { ZONENAME = Unique("Zone"), COUNTRY_ID = g.Country, ISACTIVE = "Y", selectedStateIdList = new List<string> { g.StateA.ToString() } });
            g.Zone = new ZoneDB().GetZoneList().Single(z => z.COUNTRY_ID == g.Country).ZONE_ID;
            int District(int stateId)
            {
                string name = Unique("District");
                new DistrictDB().Insert(new DistrictMaster { DISTRICTNAME = name, STATE_ID = stateId, ISACTIVE = "Y" });
                return new DistrictDB().GetAllDistrictByStateId(stateId).Single(d => d.DISTRICTNAME == name).DISTRICT_ID;
            }
            int City(int districtId)
            {
                new CityDB().Insert(new CityMaster { CITYNAME = Unique("City"), DISTRICT_ID = districtId, ISACTIVE = "Y" });
                return new CityDB().GetAllCityByDistrictId(districtId).Single().CITY_ID;
            }
            g.DistrictA1 = District(g.StateA); g.DistrictA2 = District(g.StateA); g.DistrictB = District(g.StateB);
            g.CityA1 = City(g.DistrictA1); g.CityA2 = City(g.DistrictA2); g.CityB = City(g.DistrictB);
            new TerritoryDB().Insert(new TerritoryMaster { TERRITORYNAME = Unique("Territory"), COUNTRY_ID = g.Country, ISACTIVE = "Y", selectedDistrictIdList = new List<string> { g.DistrictA2.ToString(), g.DistrictB.ToString() } });
            g.Territory = new TerritoryDB().GetAllTerritoryByCountryId(g.Country).Single().TERRITORY_ID;
            return g;
        }

        [Fact]
        public void UserAreasAreGivenListedAndRemoved()
        {
            Geography g = NewGeography();
            UserMaster user = NewUser(null);
            // CityIdString is a comma-separated list of city ids. Giving CityA1 a second time adds
            // no second row, so the user ends with two areas.
            new UserAreaDB().Insert(new UserAreaMaster { USER_ID = user.USER_ID, CityIdString = g.CityA1 + "," + g.CityB });
            new UserAreaDB().Insert(new UserAreaMaster { USER_ID = user.USER_ID, CityIdString = g.CityA1.ToString() });
            List<UserAreaMaster> areas = new UserAreaDB().GetAllUserAreaByUserId(user.USER_ID);
            Assert.Equal(new[] { g.CityA1, g.CityB }.OrderBy(i => i), areas.Select(a => a.CITY_ID).OrderBy(i => i));
            Assert.True(new UserAreaDB().IsUserAreaExist(user.USER_ID, g.CityB));
            Assert.False(new UserAreaDB().IsUserAreaExist(user.USER_ID, g.CityA2));

            // Removing makes the row inactive; giving the city again brings the same row back.
            UserAreaMaster b = new UserAreaDB().GetByUserAreaId(areas.Single(a => a.CITY_ID == g.CityB).USER_AREA_ID);
            b.ISACTIVE = "N";
            // Removing is soft: the row stays, with ISACTIVE "N". IsUserAreaExist counts only
            // active rows.
            new UserAreaDB().RemoveUserArea(b);
            Assert.False(new UserAreaDB().IsUserAreaExist(user.USER_ID, g.CityB));
            Assert.Contains(new UserAreaDB().GetAllUserArea(), a => a.USER_AREA_ID == b.USER_AREA_ID && a.ISACTIVE == "N");
            new UserAreaDB().Insert(new UserAreaMaster { USER_ID = user.USER_ID, CityIdString = g.CityB.ToString() });
            Assert.Equal(b.USER_AREA_ID, new UserAreaDB().GetAllUserAreaByUserId(user.USER_ID).Single(a => a.CITY_ID == g.CityB).USER_AREA_ID);
        }

        [Fact]
        public void GeographyFilterSelectsCitiesByAreaType()
        {
            Geography g = NewGeography();
            UserMaster user = NewUser(null);
            new UserAreaDB().Insert(new UserAreaMaster { USER_ID = user.USER_ID, CityIdString = g.CityA2.ToString() });
            // Filter types as used here: 1 country, 2 zone, 3 state, 4 district list, 5 territory,
            // 6 city. "USERAREA" is passed for every call.
            int[] Cities(int type, string ids) =>
                new UserAreaDB().GetAllUserAreaByFilterid(type, "USERAREA", ids, user.USER_ID).Select(c => c.CITY_ID).OrderBy(i => i).ToArray();
            int[] Sorted(params int[] ids) => ids.OrderBy(i => i).ToArray();

            Assert.Equal(Sorted(g.CityA1, g.CityA2, g.CityB), Cities(1, g.Country.ToString()));
            Assert.Equal(Sorted(g.CityA1, g.CityA2), Cities(2, g.Zone.ToString()));
            Assert.Equal(Sorted(g.CityB), Cities(3, g.StateB.ToString()));
            // Several ids can be passed as a comma-separated list. Districts A1 and B give CityA1
            // and CityB.
            Assert.Equal(Sorted(g.CityA1, g.CityB), Cities(4, g.DistrictA1 + "," + g.DistrictB));
            Assert.Equal(Sorted(g.CityA2, g.CityB), Cities(5, g.Territory.ToString()));
            Assert.Equal(Sorted(g.CityA1), Cities(6, g.CityA1.ToString()));
            // Empty ids, or a type not listed, return no cities.
            Assert.Empty(Cities(3, ""));
            Assert.Empty(Cities(9, g.StateA.ToString()));

            // Each city carries the user's hold on it.
            Common_UserArea a2 = new UserAreaDB().GetAllUserAreaByFilterid(3, "USERAREA", g.StateA.ToString(), user.USER_ID).Single(c => c.CITY_ID == g.CityA2);
            Assert.Equal(("Y", g.DistrictA2), (a2.ISACTIVE, a2.DISTRICT_ID.Value));
            List<UserAreaMaster> rows = new UserAreaDB().GetAllUserDTLAreaByFilterid(3, "USERAREA", g.StateA.ToString(), user.USER_ID);
            Assert.Equal(new UserAreaDB().GetAllUserAreaByUserId(user.USER_ID).Single().USER_AREA_ID, rows.Single(r => r.CITY_ID == g.CityA2).USER_AREA_ID);
            // A city the user does not hold comes back with ISACTIVE "N" and USER_AREA_ID 0. A
            // held city carries its user-area row id.
            Assert.Equal(("N", 0), (rows.Single(r => r.CITY_ID == g.CityA1).ISACTIVE, rows.Single(r => r.CITY_ID == g.CityA1).USER_AREA_ID));
        }
    }
}
