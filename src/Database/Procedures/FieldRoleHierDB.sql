-- Procedures that FieldRoleHierDB calls.

-- Sets the field role of a function's approval level (renaming oldfieldrole to newfieldrole) and the
-- users who hold it: uerid is a comma list of user ids; holders no longer listed (and the holders of a
-- renamed old role) are closed with valid_to, listed users not yet holding it are added.
create function dbo.usp_approvallevel_update(fncid integer, oldfieldrole text, newfieldrole text,
                                             uerid text, createdby text)
returns void language plpgsql as $$
declare
    ids integer[] := array(select trim(x)::integer from regexp_split_to_table(coalesce(uerid, ''), ',') x
                           where trim(x) <> '');
begin
    update dbo.mst_approval_hdr h set field_role = newfieldrole, modifiedby = usp_approvallevel_update.createdby, modifieddate = now()
    where h.fnc_id = fncid and h.field_role = oldfieldrole and oldfieldrole is distinct from newfieldrole;

    update dbo.mst_fieldrole_hier f set valid_to = now(), modifiedby = usp_approvallevel_update.createdby, modifieddate = now()
    where f.fnc_id = fncid and (f.valid_to is null or f.valid_to > now())
      and ((f.field_role = newfieldrole and f.user_id <> all (ids))
           or (f.field_role = oldfieldrole and oldfieldrole is distinct from newfieldrole));

    insert into dbo.mst_fieldrole_hier (fnc_id, field_role, user_id, valid_from, createdby, createddate)
    select fncid, newfieldrole, i, now(), usp_approvallevel_update.createdby, now() from unnest(ids) i
    where not exists (select 1 from dbo.mst_fieldrole_hier f
                      where f.fnc_id = fncid and f.field_role = newfieldrole and f.user_id = i
                        and (f.valid_to is null or f.valid_to > now()));
end $$;

-- The approval hierarchy in force: who holds which field role of which function.
create function dbo.usp_getallapprovalhierlist()
returns setof dbo.mst_fieldrole_hier language sql stable as $$
    select * from dbo.mst_fieldrole_hier f
    where f.valid_to is null or f.valid_to > now()
    order by f.fnc_id, f.field_role, f.user_id;
$$;

-- Users for a function's field role: action 'ASSIGNED' gives those holding it now, any other action the
-- active users who may still be given it.
create function dbo.usp_getuserbyfncid(fnc_id integer, fieldrole text, action text)
returns setof dbo.adm_user language sql stable as $$
    select u.* from dbo.adm_user u
    where (upper(action) = 'ASSIGNED') = exists (
              select 1 from dbo.mst_fieldrole_hier f
              where f.fnc_id = usp_getuserbyfncid.fnc_id and f.field_role = fieldrole
                and f.user_id = u.user_id and (f.valid_to is null or f.valid_to > now()))
      and (upper(action) = 'ASSIGNED' or coalesce(u.isactive, 'Y') = 'Y')
    order by u.usercode;
$$;
