-- Procedures that UserDB calls.

-- Removes a user's menus and their permissions (before they are written again).
create function dbo.usp_adm_usermenu_deletemappingbyuserid(userid integer)
returns void language sql as $$
    delete from dbo.adm_usermenu_permission p
    using dbo.adm_user_menu m
    where p.user_menu_id = m.user_menu_id and m.user_id = userid;
    delete from dbo.adm_user_menu m where m.user_id = userid;
$$;

-- A user's menus with their permissions, one row a (menu, permission); a menu without any
-- permission comes once with permission 0 (as the callers pass it).
create function dbo.usp_menupermision_getbyuserid(userid integer)
returns table (menu_permission_id integer, menu_id integer, permission_id integer)
language sql stable as $$
    select coalesce(mp.menu_permission_id, 0), m.menu_id, coalesce(p.permission_id, 0)
    from dbo.adm_user_menu m
    left join dbo.adm_usermenu_permission p on p.user_menu_id = m.user_menu_id
    left join dbo.mst_menu_permission mp on mp.menu_id = m.menu_id and mp.permission_id = p.permission_id
    where m.user_id = userid
    order by m.menu_id, p.permission_id;
$$;

-- The users of the given user's plant (a user's plant: its employee's, else its dealer's), by code;
-- every user when the given user has no plant.
create function dbo.usp_getalluserbyplant(userid integer)
returns setof dbo.adm_user language sql stable as $$
    with me as (select dbo.emp_userplant(userid) as plant_id)
    select u.* from dbo.adm_user u
    left join dbo.cm_emp e on e.emp_id = u.emp_id
    left join dbo.adm_dealer d on d.dealer_id = u.dealer_id
    cross join me
    where me.plant_id is null or coalesce(e.plant_id, d.plant_id) = me.plant_id
    order by u.usercode;
$$;

-- The employees' users (users with an employee) of the given user's plant, by code; of every
-- plant when the given user has no plant.
create function dbo.usp_getallemplistbyplant(userid integer)
returns setof dbo.adm_user language sql stable as $$
    with me as (select dbo.emp_userplant(userid) as plant_id)
    select u.* from dbo.adm_user u
    join dbo.cm_emp e on e.emp_id = u.emp_id
    cross join me
    where me.plant_id is null or e.plant_id = me.plant_id
    order by u.usercode;
$$;

-- Every notification, newest first.
create function dbo.usp_getallnotification()
returns setof dbo.mst_notification language sql stable as $$
    select * from dbo.mst_notification order by createddate desc nulls last, id desc;
$$;

-- A user's visits (DSR details of the plans the user made) counted per plan date between two
-- dates (either may be null: no bound): all, planned, unplanned, and those checked in.
create function dbo.usp_api_visitsummary(userid integer, fromdate timestamp, todate timestamp)
returns table (plandate timestamp, totalvisit integer, plannedvisit integer, unplannedvisit integer, completedvisit integer)
language sql stable as $$
    select h.plandate, count(*)::integer,
           count(*) filter (where d.is_palnnedvisit = 'Y')::integer,
           count(*) filter (where coalesce(d.is_palnnedvisit, 'N') <> 'Y')::integer,
           count(d.checkintime)::integer
    from dbo.dsr_hdr h
    join dbo.dsr_dtl d on d.planid = h.planid
    where h.createrid = userid
      and (fromdate is null or h.plandate >= fromdate::date)
      and (todate is null or h.plandate < todate::date + 1)
    group by h.plandate
    order by h.plandate;
$$;

-- The official details of a user's employee: code, name, department, designation, plant, mail, mobile.
create function dbo.usp_officialinfobyuserid(userid integer)
returns table (user_id integer, emp_id integer, empcode text, empname text, departmentname text,
               designationname text, plantcode text, email text, mobilenumber text)
language sql stable as $$
    select u.user_id, e.emp_id, e.empcode, e.empname, dp.departmentname, dg.designationname,
           p.plantcode, e.email, e.mobilenumber
    from dbo.adm_user u
    join dbo.cm_emp e on e.emp_id = u.emp_id
    left join dbo.cm_department dp on dp.department_id = e.department_id
    left join dbo.cm_designation dg on dg.designation_id = e.designation_id
    left join dbo.cm_plant p on p.plant_id = e.plant_id
    where u.user_id = userid;
$$;

-- A user with its type, role and the name, mail and mobile of its employee or dealer.
create function dbo.usp_user_getuserinfobyuserid(userid integer)
returns table (user_id integer, usercode text, usertype_id integer, usertype_name text, roleid integer,
               rolename text, emp_id integer, dealer_id integer, name text, email text, mobile text, isactive text)
language sql stable as $$
    select u.user_id, u.usercode, u.usertype_id, t.usertype_name, u.roleid, r.rolename, u.emp_id, u.dealer_id,
           coalesce(e.empname, d.dealername), coalesce(e.email, d.dealeremail_id),
           coalesce(e.mobilenumber, d.dealermobileno1), u.isactive
    from dbo.adm_user u
    left join dbo.adm_user_type t on t.usertype_id = u.usertype_id
    left join dbo.adm_role r on r.role_id = u.roleid
    left join dbo.cm_emp e on e.emp_id = u.emp_id
    left join dbo.adm_dealer d on d.dealer_id = u.dealer_id
    where u.user_id = userid;
$$;
