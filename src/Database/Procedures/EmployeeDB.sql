-- Procedures that EmployeeDB calls.

-- The plant of a user: its employee's plant, else its dealer's; null for a user with neither.
-- (Procedures of other classes use it too.)
create function dbo.emp_userplant(userid integer) returns integer language sql stable as $$
    select coalesce(e.plant_id, d.plant_id) from dbo.adm_user u
    left join dbo.cm_emp e on e.emp_id = u.emp_id
    left join dbo.adm_dealer d on d.dealer_id = u.dealer_id
    where u.user_id = userid;
$$;

-- The employees of the user's plant (the plant of the user's employee or dealer) with their department
-- and designation names; a user with no plant (e.g. an administrator) sees every employee.
create function dbo.usp_getallempbyplant(userid integer)
returns table (emp_id integer, empcode text, empname text, department_id integer, designation_id integer,
               plant_id integer, email text, mobilenumber text, bankacno text, pfno text, panno text,
               isactive text, createdby text, createddate timestamp(3), modifiedby text,
               modifieddate timestamp(3), departmentname text, designationname text)
language sql stable as $$
    select e.emp_id, e.empcode, e.empname, e.department_id, e.designation_id, e.plant_id, e.email,
           e.mobilenumber, e.bankacno, e.pfno, e.panno, e.isactive, e.createdby, e.createddate,
           e.modifiedby, e.modifieddate, dp.departmentname, dg.designationname
    from dbo.cm_emp e
    left join dbo.cm_department dp on dp.department_id = e.department_id
    left join dbo.cm_designation dg on dg.designation_id = e.designation_id
    where e.plant_id = dbo.emp_userplant(userid) or dbo.emp_userplant(userid) is null
    order by e.empname;
$$;

-- The active employees whose users cover an area: criteria 'CITY' = the city criteriaid, otherwise the
-- cities of the dealer criteriaid's addresses; of the department departmentid when one is given.
create function dbo.usp_getemplist(criteriaid integer, criteria text, departmentid integer)
returns table (emp_id integer, empcode text, empname text, department_id integer, designation_id integer,
               plant_id integer, email text, mobilenumber text, isactive text, departmentname text,
               designationname text)
language sql stable as $$
    select e.emp_id, e.empcode, e.empname, e.department_id, e.designation_id, e.plant_id, e.email,
           e.mobilenumber, e.isactive, dp.departmentname, dg.designationname
    from dbo.cm_emp e
    left join dbo.cm_department dp on dp.department_id = e.department_id
    left join dbo.cm_designation dg on dg.designation_id = e.designation_id
    where coalesce(e.isactive, 'Y') = 'Y'
      and (departmentid is null or e.department_id = departmentid)
      and exists (
          select 1 from dbo.adm_user u
          join dbo.adm_user_area ua on ua.user_id = u.user_id and coalesce(ua.isactive, 'Y') = 'Y'
          where u.emp_id = e.emp_id
            and (case when upper(criteria) = 'CITY' then ua.city_id = criteriaid
                      else ua.city_id in (select a.city_id from dbo.adm_dealer_address a
                                          where a.dealer_id = criteriaid) end))
    order by e.empname;
$$;
