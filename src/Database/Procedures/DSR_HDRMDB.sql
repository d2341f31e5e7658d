-- Procedures that DSR_HDRMDB calls.

-- The plans of a creator (statuses: see DSR_DTLDB.sql), latest date first.
create function dbo.usp_hdr_getalldsrhdrbycreatedid(creatorid integer) returns setof dbo.dsr_hdr language sql stable as $$
    select * from dbo.dsr_hdr h where h.createrid = creatorid order by h.plandate desc, h.planid desc;
$$;

-- The plans of a creator (the user id as text) dated within the days of FROMDATE and TODATE (either
-- may be null); DSRTYPE 'PLANNED' or 'UNPLANNED' keeps the plans with a visit of that kind.
create function dbo.usp_hdr_getalldsrhdrbycreatedid(creatorid text, fromdate timestamp, todate timestamp, dsrtype text)
returns setof dbo.dsr_hdr language sql stable as $$
    select h.* from dbo.usp_hdr_getalldsrhdrbycreatedid(nullif(creatorid, '')::integer) h
    where h.plandate::date between coalesce(fromdate::date, '-infinity') and coalesce(todate::date, 'infinity')
      and (upper(coalesce(dsrtype, '')) not in ('PLANNED', 'UNPLANNED')
           or exists (select 1 from dbo.dsr_dtl d where d.planid = h.planid
                      and d.is_palnnedvisit = case upper(dsrtype) when 'PLANNED' then 'Y' else 'N' end));
$$;

-- The plan of a creator for the day of PLANDATE.
create function dbo.usp_getdsr_createdbyplandate(creatorid integer, plandate timestamp) returns setof dbo.dsr_hdr
language sql stable as $$
    select * from dbo.dsr_hdr h where h.createrid = creatorid and h.plandate::date = usp_getdsr_createdbyplandate.plandate::date;
$$;

-- The plan of an employee for the day of PLANDATE.
create function dbo.usp_getdsr_empidplandate(emp_id integer, plandate timestamp) returns setof dbo.dsr_hdr
language sql stable as $$
    select * from dbo.dsr_hdr h where h.emp_id = usp_getdsr_empidplandate.emp_id and h.plandate::date = usp_getdsr_empidplandate.plandate::date;
$$;

-- Deletes a plan (PLANID and, when given, its PLANCODE) with its visits and planned cities while no
-- visit of it has been visited and it is not approved. DSRSTATUS 1 deleted, 0 refused or not found.
create function dbo.usp_dsr_hdrdel(planid text, plancode text, out dsrstatus text) language plpgsql as $$
declare id integer;
begin
    select h.planid into id from dbo.dsr_hdr h
    where h.planid = usp_dsr_hdrdel.planid::integer and h.plancode = coalesce(nullif(usp_dsr_hdrdel.plancode, ''), h.plancode)
      and h.is_approved is null and not exists (select 1 from dbo.dsr_dtl d where d.planid = h.planid and d.checkintime is not null);
    delete from dbo.dsr_dtl d where d.planid = id;
    delete from dbo.dsr_planedcities c where c.planid = id;
    delete from dbo.dsr_hdr h where h.planid = id;
    dsrstatus := case when id is null then '0' else '1' end;
end $$;

-- Reschedules a plan (PLANTID is the plan's id) to another day: a new plan of the same creator for
-- PLANDATE with the day type, taking over the plan's visits not yet visited (their copies point back
-- at them in R_DTLPLANID, with the new planned in and out times; they become rescheduled, 3).
-- DSRNO is the new plan's code, or 'ALREADY EXISTS' when the creator has a plan that day.
create function dbo.usp_dsr_reschedule(plantid text, plandate text, planintime text, plantouttime text,
    daytypeid text, createdby text, out dsrno text) language plpgsql as $$
#variable_conflict use_variable
declare old dbo.dsr_hdr; id integer;
begin
    select * into old from dbo.dsr_hdr h where h.planid = plantid::integer;
    if exists (select 1 from dbo.dsr_hdr h where h.createrid = old.createrid and h.plandate::date = plandate::timestamp::date) then
        dsrno := 'ALREADY EXISTS'; return;
    end if;
    insert into dbo.dsr_hdr (plandate, createdby, createddate, daytypeid, createrid, status, remarks, plantid, emp_id)
    values (date_trunc('day', plandate::timestamp), createdby, now(), nullif(daytypeid, '')::integer, old.createrid, 1,
            old.remarks, old.plantid, old.emp_id)
    returning dsr_hdr.planid into id;
    update dbo.dsr_hdr h set plancode = 'DSR' || lpad(id::text, 6, '0') where h.planid = id returning h.plancode into dsrno;
    insert into dbo.dsr_dtl (planid, purpose, cityid, prospecttypeid, prospectname, shopno, contactperson, contactnumber, mobile,
        marketname, planintime, plantouttime, is_palnnedvisit, statusnumber, remarks, createdby, createddate, r_dtlplanid,
        customerid, shopaddress, marketvisittype)
    select id, d.purpose, d.cityid, d.prospecttypeid, d.prospectname, d.shopno, d.contactperson, d.contactnumber, d.mobile,
        d.marketname, planintime::timestamp, plantouttime::timestamp, d.is_palnnedvisit, 1, d.remarks, createdby, now(),
        d.dtlplan_id, d.customerid, d.shopaddress, d.marketvisittype
    from dbo.dsr_dtl d where d.planid = old.planid and d.checkintime is null and d.statusnumber is distinct from 3
    order by d.dtlplan_id;
    update dbo.dsr_dtl d set statusnumber = 3, modifiedby = createdby, modifieddate = now()
    where d.planid = old.planid and d.checkintime is null;
    insert into dbo.dsr_planedcities (planid, cityid, createdby, createddate)
    select distinct id, d.cityid, createdby, now() from dbo.dsr_dtl d where d.planid = id and d.cityid > 0;
end $$;

-- The plans waiting for the user's final approval: visited (status 2), made by others, with a
-- visit in a city of the user's areas.
create function dbo.usp_getdsrforapproval(userid integer) returns setof dbo.dsr_hdr language sql stable as $$
    select h.* from dbo.dsr_hdr h
    where h.status = 2 and h.createrid is distinct from userid
      and exists (select 1 from dbo.dsr_dtl d join dbo.adm_user_area ua on ua.city_id = d.cityid
                  where d.planid = h.planid and ua.user_id = userid and coalesce(ua.isactive, 'Y') = 'Y')
    order by h.plandate, h.planid;
$$;
