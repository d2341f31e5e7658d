-- Procedures that RoleDB calls.

-- Removes a role's menus and their permissions (before they are written again).
create function dbo.usp_adm_rolemenu_deletemappingbyroleid(roleid integer)
returns void language sql as $$
    delete from dbo.adm_rolemenu_permission p
    using dbo.adm_role_menu m
    where p.role_menu_id = m.role_menu_id and m.role_id = roleid;
    delete from dbo.adm_role_menu m where m.role_id = roleid;
$$;

-- A role's menus with their permissions, one row a (menu, permission); a menu without any
-- permission comes once with permission 0 (as the callers pass it).
create function dbo.usp_menupermision_getbyroleid(roleid integer)
returns table (menu_permission_id integer, menu_id integer, permission_id integer)
language sql stable as $$
    select coalesce(mp.menu_permission_id, 0), m.menu_id, coalesce(p.permission_id, 0)
    from dbo.adm_role_menu m
    left join dbo.adm_rolemenu_permission p on p.role_menu_id = m.role_menu_id
    left join dbo.mst_menu_permission mp on mp.menu_id = m.menu_id and mp.permission_id = p.permission_id
    where m.role_id = roleid
    order by m.menu_id, p.permission_id;
$$;

-- Every role, by name.
create function dbo.usp_rolemaster_getall()
returns setof dbo.adm_role language sql stable as $$
    select * from dbo.adm_role order by rolename;
$$;
