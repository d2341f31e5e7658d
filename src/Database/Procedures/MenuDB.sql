-- Procedures that MenuDB calls.

-- The permission names a user holds on each menu, through the user's own menus and the user's role's.
create function dbo.usp_adm_menu_userpermissions(userid integer)
returns table (menu_id integer, permissions text) language sql stable as $$
    select m.menu_id, string_agg(distinct p.permissionname, ',' order by p.permissionname)
    from (select um.menu_id, ump.permission_id
          from dbo.adm_user_menu um
          left join dbo.adm_usermenu_permission ump on ump.user_menu_id = um.user_menu_id
          where um.user_id = userid
          union
          select rm.menu_id, rmp.permission_id
          from dbo.adm_user u
          join dbo.adm_role_menu rm on rm.role_id = u.roleid
          left join dbo.adm_rolemenu_permission rmp on rmp.role_menu_id = rm.role_menu_id
          where u.user_id = userid) m
    left join dbo.mst_permission p on p.permission_id = m.permission_id
    group by m.menu_id;
$$;

-- The active menus given to a user, with the user's permission names on each (comma list).
create function dbo.usp_adm_menu_getmenulistbyuserid(userid integer)
returns table (menu_id integer, menucode text, menuname text, pagetitle text, parentmenuid integer,
               displayorder integer, url text, imagepath text, isactive text, isdisplay text, permissions text)
language sql stable as $$
    select m.menu_id, m.menucode, m.menuname, m.pagetitle, m.parentmenuid, m.displayorder, m.url,
           m.imagepath, m.isactive, m.isdisplay, up.permissions
    from dbo.mst_menu m
    join dbo.usp_adm_menu_userpermissions(userid) up on up.menu_id = m.menu_id
    where m.isactive = 'Y'
    order by m.parentmenuid nulls first, m.displayorder, m.menu_id;
$$;

-- Every active menu, with the user's permission names where the user has the menu (else null).
create function dbo.usp_adm_menu_getallmenulistbyuserid(userid integer)
returns table (menu_id integer, menucode text, menuname text, pagetitle text, parentmenuid integer,
               displayorder integer, url text, imagepath text, isactive text, isdisplay text, permissions text)
language sql stable as $$
    select m.menu_id, m.menucode, m.menuname, m.pagetitle, m.parentmenuid, m.displayorder, m.url,
           m.imagepath, m.isactive, m.isdisplay, up.permissions
    from dbo.mst_menu m
    left join dbo.usp_adm_menu_userpermissions(userid) up on up.menu_id = m.menu_id
    where m.isactive = 'Y'
    order by m.parentmenuid nulls first, m.displayorder, m.menu_id;
$$;
