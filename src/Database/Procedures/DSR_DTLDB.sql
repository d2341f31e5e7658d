-- Procedures that DSR_DTLDB calls.

-- Daily sales report statuses: a plan (dsr_hdr.status) and its visits (dsr_dtl.statusnumber) are
-- 1 planned, 2 visited (actuals filled), 3 rescheduled (visits only); a plan then becomes 3 approved
-- or 4 rejected by the final approval. A user has at most one plan a day (plan dates are whole days).

-- Saves a plan (the one DSRHDR row) and its visits (DSRDTL rows) for dsr_insertupdate_planned and
-- _unplanned; returns the plan's code. A header with PLANID 0 makes a new plan of its CREATERID for
-- its date (numbered DSR000123), unless that user has a plan that day: a planned save then refuses
-- with 'ALREADY EXISTS', an unplanned one adds its visits to it. Without a header the visits go to
-- their PLANID. Visits with DTLPLAN_ID 0 are added (planned ones marked 'Y', unplanned 'N' and
-- visited when checked in), the others updated; each visit's city is recorded as a planned city.
create function dbo.dsr_save(dsrhdr jsonb, dsrdtl jsonb, empid integer, planned boolean) returns text
language plpgsql as $$
declare h record; id integer;
begin
    select * into h from jsonb_to_recordset(dsrhdr) as t("PLANID" integer, "PLANDATE" text, "CREATEDBY" text,
        "MODIFIEDBY" text, "DAYTYPEID" integer, "CREATERID" integer, "REMARKS" text);
    if h."PLANID" is null then
        select min(("PLANID")::integer) into id from jsonb_to_recordset(dsrdtl) as t("PLANID" text);
    elsif h."PLANID" > 0 then
        id := h."PLANID";
        update dbo.dsr_hdr set plandate = date_trunc('day', h."PLANDATE"::timestamp), daytypeid = h."DAYTYPEID",
            remarks = h."REMARKS", modifiedby = h."MODIFIEDBY", modifieddate = now() where planid = id;
    else
        select d.planid into id from dbo.dsr_hdr d
        where d.createrid = h."CREATERID" and d.plandate::date = h."PLANDATE"::date;
        if id is not null and planned then return 'ALREADY EXISTS'; end if;
        if id is null then
            insert into dbo.dsr_hdr (plandate, createdby, createddate, daytypeid, createrid, status, remarks, plantid, emp_id)
            values (date_trunc('day', h."PLANDATE"::timestamp), h."CREATEDBY", now(), h."DAYTYPEID", h."CREATERID", 1,
                    h."REMARKS", dbo.emp_userplant(h."CREATERID"), empid)
            returning planid into id;
            update dbo.dsr_hdr set plancode = 'DSR' || lpad(id::text, 6, '0') where planid = id;
        end if;
    end if;

    create temp table dsr_rows on commit drop as
    select * from jsonb_to_recordset(dsrdtl) as t("DTLPLAN_ID" integer, "PURPOSE" text, "CITYID" integer,
        "PROSPECTTYPEID" integer, "PROSPECTNAME" text, "SHOPNO" text, "CONTACTPERSON" text, "CONTACTNUMBER" text,
        "MOBILE" text, "MARKETNAME" text, "PLANINTIME" text, "PLANTOUTTIME" text, "CHECKINTIME" text,
        "CHECKOUTTIME" text, "IS_PALNNEDVISIT" text, "REMARKS" text, "CREATEDBY" text, "MODIFIEDBY" text,
        "CustomerID" integer, "ACTUALREMARKS" text, "SHOPADDRESS" text, "MARKETVISITTYPE" text);
    update dbo.dsr_dtl d set purpose = r."PURPOSE", cityid = r."CITYID", prospecttypeid = r."PROSPECTTYPEID",
        prospectname = r."PROSPECTNAME", shopno = r."SHOPNO", contactperson = r."CONTACTPERSON",
        contactnumber = r."CONTACTNUMBER", mobile = r."MOBILE", marketname = r."MARKETNAME",
        planintime = nullif(r."PLANINTIME", '')::timestamp, plantouttime = nullif(r."PLANTOUTTIME", '')::timestamp,
        remarks = r."REMARKS", customerid = r."CustomerID", shopaddress = r."SHOPADDRESS",
        marketvisittype = r."MARKETVISITTYPE", modifiedby = r."MODIFIEDBY", modifieddate = now()
    from dsr_rows r where r."DTLPLAN_ID" > 0 and d.dtlplan_id = r."DTLPLAN_ID";
    insert into dbo.dsr_dtl (planid, purpose, cityid, prospecttypeid, prospectname, shopno, contactperson, contactnumber,
        mobile, marketname, planintime, plantouttime, checkintime, checkouttime, is_palnnedvisit, statusnumber, remarks,
        createdby, createddate, customerid, actual_remarks, shopaddress, marketvisittype)
    select id, r."PURPOSE", r."CITYID", r."PROSPECTTYPEID", r."PROSPECTNAME", r."SHOPNO", r."CONTACTPERSON",
        r."CONTACTNUMBER", r."MOBILE", r."MARKETNAME", nullif(r."PLANINTIME", '')::timestamp,
        nullif(r."PLANTOUTTIME", '')::timestamp, nullif(r."CHECKINTIME", '')::timestamp, nullif(r."CHECKOUTTIME", '')::timestamp,
        case when planned then coalesce(r."IS_PALNNEDVISIT", 'Y') else 'N' end,
        case when nullif(r."CHECKINTIME", '') is null then 1 else 2 end, r."REMARKS", r."CREATEDBY", now(),
        r."CustomerID", r."ACTUALREMARKS", r."SHOPADDRESS", r."MARKETVISITTYPE"
    from dsr_rows r where coalesce(r."DTLPLAN_ID", 0) = 0;
    insert into dbo.dsr_planedcities (planid, cityid, createdby, createddate)
    select distinct id, r."CITYID", r."CREATEDBY", now() from dsr_rows r
    where r."CITYID" > 0 and not exists (select 1 from dbo.dsr_planedcities c where c.planid = id and c.cityid = r."CITYID");
    if not planned then
        update dbo.dsr_hdr set status = 2 where planid = id and status = 1
          and exists (select 1 from dbo.dsr_dtl d where d.planid = id and d.statusnumber = 2);
    end if;
    drop table dsr_rows;
    return (select plancode from dbo.dsr_hdr where planid = id);
end $$;

-- Saves a plan with its planned visits (see dsr_save).
create function dbo.usp_dsr_insertupdate_planned(dsrhdr jsonb, dsrdtl jsonb, empid integer, out dsrno text)
language sql as $$ select dbo.dsr_save(dsrhdr, dsrdtl, empid, true) $$;

-- Adds unplanned visits to the day's plan, made if there is none (see dsr_save).
create function dbo.usp_dsr_insertupdate_unplanned(dsrhdr jsonb, dsrdtl jsonb, empid integer, out dsrno text)
language sql as $$ select dbo.dsr_save(dsrhdr, dsrdtl, empid, false) $$;

-- Fills the actuals of a visit (PLANID is the visit's DTLPLAN_ID): check-in and -out times and
-- remarks; the visit and its plan become visited (2). Returns the visit's status, '0' for no visit.
create function dbo.usp_dsr_fillactual(planid text, checkintime text, checkouttime text, modifiedby text,
    modifieddate text, actual_remarks text, out dsrstatus text)
language plpgsql as $$
declare p integer;
begin
    update dbo.dsr_dtl d set checkintime = nullif(usp_dsr_fillactual.checkintime, '')::timestamp,
        checkouttime = nullif(usp_dsr_fillactual.checkouttime, '')::timestamp, actual_remarks = usp_dsr_fillactual.actual_remarks,
        modifiedby = usp_dsr_fillactual.modifiedby, modifieddate = coalesce(nullif(usp_dsr_fillactual.modifieddate, '')::timestamp, now()),
        statusnumber = 2
    where d.dtlplan_id = usp_dsr_fillactual.planid::integer returning d.planid into p;
    update dbo.dsr_hdr h set status = 2 where h.planid = p and h.status = 1;
    dsrstatus := case when p is null then '0' else '2' end;
end $$;

-- Final approval ('APPROVE', else rejection) of the listed visits (PLANID, DTLPLANID, APPROVALREMARKS)
-- by the user, and of their plans: 3 approved or 4 rejected. MSG 'APPROVED'/'REJECTED', or
-- 'NO RECORDS' when no listed visit exists.
create function dbo.usp_dsr_finalapproval(dsrapproval jsonb, userid integer, actioname text, out msg text)
language plpgsql as $$
declare ok boolean := upper(actioname) = 'APPROVE'; n integer;
begin
    update dbo.dsr_dtl d set is_approve = case when ok then 'Y' else 'N' end, approvalremarks = a."APPROVALREMARKS",
        modifiedby = userid::text, modifieddate = now()
    from jsonb_to_recordset(dsrapproval) as a("PLANID" integer, "DTLPLANID" integer, "APPROVALREMARKS" text)
    where d.dtlplan_id = a."DTLPLANID" and d.planid = a."PLANID";
    get diagnostics n = row_count;
    update dbo.dsr_hdr h set is_approved = case when ok then 'Y' else 'N' end, approvalid = userid,
        status = case when ok then 3 else 4 end, modifiedby = userid::text, modifieddate = now()
    where h.planid in (select a."PLANID" from jsonb_to_recordset(dsrapproval) as a("PLANID" integer, "DTLPLANID" integer)
                       join dbo.dsr_dtl d on d.dtlplan_id = a."DTLPLANID" and d.planid = a."PLANID");
    msg := case when n = 0 then 'NO RECORDS' when ok then 'APPROVED' else 'REJECTED' end;
end $$;

-- A visit as DSR_DTLMaster reads it: that class has both CUSTOMERID and CustomerID, which EF maps
-- to one column each, so the customer id comes under both names (exactly as written) and no other.
create view dbo.dsr_dtl_rows as
    select dtlplan_id, planid, purpose, cityid, prospecttypeid, prospectname, shopno, contactperson, contactnumber,
        mobile, marketname, planintime, plantouttime, checkintime, checkouttime, is_palnnedvisit, statusnumber, remarks,
        createdby, createddate, modifiedby, modifieddate, r_dtlplanid, is_approve, approvalremarks,
        customerid, checkinlongitude, checkoutlongitude, checkintlatitude,
        checkoutlatitude, checkinaddress, checkoutaddress, actual_remarks, shopaddress, checkoutimage, checkoutsignature,
        marketvisittype
    from dbo.dsr_dtl;

-- The visits of the plan with the given code.
create function dbo.usp_dtl_getalldsrdtlplancode(plancode text) returns setof dbo.dsr_dtl_rows language sql stable as $$
    select d.* from dbo.dsr_dtl_rows d join dbo.dsr_hdr h on h.planid = d.planid
    where h.plancode = usp_dtl_getalldsrdtlplancode.plancode order by d.planintime, d.dtlplan_id;
$$;

-- The visits of a plan.
create function dbo.usp_getdsrdtlbyplanid(planid integer) returns setof dbo.dsr_dtl_rows language sql stable as $$
    select * from dbo.dsr_dtl_rows d where d.planid = usp_getdsrdtlbyplanid.planid order by d.planintime, d.dtlplan_id;
$$;

-- The visits of a plan as a user may see them: the plan's creator, or a user with one of the
-- visits' cities among the user's areas (its approver); none for anyone else.
create function dbo.usp_dsr_getdsrdtlbyid(planid integer, userid integer) returns setof dbo.dsr_dtl_rows language sql stable as $$
    select d.* from dbo.usp_getdsrdtlbyplanid(planid) d
    where exists (select 1 from dbo.dsr_hdr h where h.planid = usp_dsr_getdsrdtlbyid.planid and h.createrid = userid)
       or exists (select 1 from dbo.dsr_dtl v join dbo.adm_user_area ua on ua.city_id = v.cityid
                  where v.planid = usp_dsr_getdsrdtlbyid.planid and ua.user_id = userid and coalesce(ua.isactive, 'Y') = 'Y');
$$;

-- One visit.
create function dbo.usp_getdsrdtlbydsrdtlid_view(dsrdtlid integer) returns setof dbo.dsr_dtl_rows language sql stable as $$
    select * from dbo.dsr_dtl_rows d where d.dtlplan_id = dsrdtlid;
$$;
