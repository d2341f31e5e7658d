-- Procedures that CaseTypeMasterDB calls.

-- Saves a case type's relations from table-valued rows: the zones and the approving employees of one revision.
-- Rows without a revision start the case type's next one; rows of an existing revision replace it.
create function dbo.usp_casetype_department_insert(casetypeempmapping jsonb, casetypezonemapping jsonb, out msg text)
language plpgsql as $$
declare
    c record;
    rev integer;
begin
    msg := 'NOTHING';
    for c in select t."CASETYPEID" as id, max(nullif(t."REVISION", 0)) as revision
             from jsonb_to_recordset(casetypezonemapping || casetypeempmapping) as t("CASETYPEID" integer, "REVISION" integer)
             group by t."CASETYPEID"
    loop
        rev := coalesce(c.revision, 1 + greatest(
                   (select coalesce(max(revision), 0) from dbo.casetype_zone_mapping where casetypeid = c.id),
                   (select coalesce(max(revision), 0) from dbo.casetype_emp_mapping where casetypeid = c.id)));
        delete from dbo.casetype_zone_mapping where casetypeid = c.id and revision = rev;
        delete from dbo.casetype_emp_mapping where casetypeid = c.id and revision = rev;
        insert into dbo.casetype_zone_mapping (casetypeid, zoneid, revision, isactive, createdby, createddate, modifiedby, modifieddate)
        select t."CASETYPEID", t."ZONEID", rev, t."ISACTIVE", t."CREATEDBY", coalesce(t."CREATEDDATE", localtimestamp), t."MODIFIEDBY", t."MODIFIEDDATE"
        from jsonb_to_recordset(casetypezonemapping) as t("CASETYPEID" integer, "ZONEID" integer, "ISACTIVE" text, "CREATEDBY" text,
             "CREATEDDATE" timestamp, "MODIFIEDBY" text, "MODIFIEDDATE" timestamp)
        where t."CASETYPEID" = c.id;
        insert into dbo.casetype_emp_mapping (casetypeid, departmentid, empid, followupid, workingdays, displayorder, approval_required,
                                              isactive, createdby, createddate, modifiedby, modifieddate, revision)
        select t."CASETYPEID", t."DEPARTMENTID", t."EMPID", t."FOLLOWUPID", t."WORKINGDAYS", t."DISPLAYORDER", t."APPROVAL_REQUIRED",
               t."ISACTIVE", t."CREATEDBY", coalesce(t."CREATEDDATE", localtimestamp), t."MODIFIEDBY", t."MODIFIEDDATE", rev
        from jsonb_to_recordset(casetypeempmapping) as t("CASETYPEID" integer, "DEPARTMENTID" integer, "EMPID" integer, "FOLLOWUPID" integer,
             "WORKINGDAYS" integer, "DISPLAYORDER" integer, "APPROVAL_REQUIRED" text, "ISACTIVE" text, "CREATEDBY" text,
             "CREATEDDATE" timestamp, "MODIFIEDBY" text, "MODIFIEDDATE" timestamp)
        where t."CASETYPEID" = c.id;
        msg := 'SAVED REVISION ' || rev;
    end loop;
end;
$$;

-- Removes one revision of a case type's relations (its zones and its employees).
create function dbo.usp_deletecasetypedepartment_relation(casetypeid integer, revision integer)
returns void language sql as $$
    delete from dbo.casetype_zone_mapping z where z.casetypeid = $1 and z.revision = $2;
    delete from dbo.casetype_emp_mapping e where e.casetypeid = $1 and e.revision = $2;
$$;

-- The case types with relations, one row a revision, with their complaint type, in the user's plant
-- (every plant for a user without one).
create function dbo.usp_casetypedepartment_relationlist(userid integer)
returns table (casetypeid integer, casetypename text, ctypeid integer, ctypename text, approvaldays integer, plantid integer,
               isactive text, createdby text, createddate timestamp, modifiedby text, modifieddate timestamp, revision integer)
language sql stable as $$
    select ct.casetypeid, ct.casetypename, ct.ctypeid, cp.ctypename, ct.approvaldays, ct.plantid, ct.isactive, ct.createdby,
           ct.createddate, ct.modifiedby, ct.modifieddate, r.revision
    from (select m.casetypeid, m.revision from dbo.casetype_zone_mapping m
          union select e.casetypeid, e.revision from dbo.casetype_emp_mapping e) r
    join dbo.cm_casetype ct on ct.casetypeid = r.casetypeid
    left join dbo.cm_complainttype cp on cp.ctypeid = ct.ctypeid
    where coalesce((select em.plant_id from dbo.adm_user u join dbo.cm_emp em on em.emp_id = u.emp_id where u.user_id = userid),
                   ct.plantid) is not distinct from ct.plantid
    order by ct.casetypename, r.revision;
$$;

-- Raises, edits, approves or rejects a complaint (ACTIONNAME 'APPROVE...' / 'REJECT...'; otherwise a new complaint when
-- COMPLAINTHDRID is 0, else an edit). A new complaint is numbered CMP/<year>/<n> and gets one approval step for each
-- employee of the case type's latest revision that holds the zone of the complaint's city, in display order.
-- Approving the current step moves the complaint to the next one, or to approved (2) after the last;
-- ISFINALVALUEAPPROVED = 1 makes the approved value the complaint's final value. Status: 1 pending, 2 approved, 3 rejected.
create function dbo.usp_complaint_insertupdate(actionname text, complainthdr jsonb, complaintdtl jsonb, complainthdrid integer,
    userid integer, approvedvalue numeric, creditnotenumber text, creditnotedate timestamp, approvalremarks text,
    isfinalvalueapproved integer, out complaintno text)
language plpgsql as $$
declare
    h record;
    d record;
    id integer := complainthdrid;
    hdr dbo.complaint_hdr;
    step dbo.complaint_approval;
    emp integer := (select u.emp_id from dbo.adm_user u where u.user_id = userid);
    username text := (select u.usercode from dbo.adm_user u where u.user_id = userid);
    yr text := to_char(localtimestamp, 'YYYY');
    rev integer;
    line integer;
begin
    if upper(actionname) like 'APPROV%' or upper(actionname) like 'REJECT%' then
        select * into hdr from dbo.complaint_hdr where complaintid = id;
        select * into step from dbo.complaint_approval a where a.complaintid = id and a.approvalstatus = 0
            and a.approvallevel = coalesce(hdr.approvedlevel, 0) + 1;
        if hdr.complaintstatus is distinct from 1 or step.complaint_appid is null or emp is null
           or emp not in (step.approvalid, coalesce(step.followupid, 0)) then
            raise exception 'Complaint % waits for no step of user %', id, userid;
        end if;
        update dbo.complaint_approval set approvalstatus = case when upper(actionname) like 'APPROV%' then 1 else 2 end,
            approveddate = localtimestamp, approvedvalue = usp_complaint_insertupdate.approvedvalue,
            approvalremarks = usp_complaint_insertupdate.approvalremarks, creditnotenumber = usp_complaint_insertupdate.creditnotenumber,
            creditnotedate = usp_complaint_insertupdate.creditnotedate, modifiedby = username, modifieddate = localtimestamp
        where complaint_appid = step.complaint_appid;
        update dbo.complaint_hdr set approvedlevel = step.approvallevel, approvebyid = userid,
            complaintstatus = case when upper(actionname) like 'REJECT%' then 3
                                   when exists (select 1 from dbo.complaint_approval a where a.complaintid = id
                                                and a.approvallevel > step.approvallevel) then 1 else 2 end,
            approvevalue = case when isfinalvalueapproved = 1 then usp_complaint_insertupdate.approvedvalue else approvevalue end,
            creditnotenumber = case when isfinalvalueapproved = 1 then usp_complaint_insertupdate.creditnotenumber else complaint_hdr.creditnotenumber end,
            creditnotedate = case when isfinalvalueapproved = 1 then usp_complaint_insertupdate.creditnotedate else complaint_hdr.creditnotedate end,
            modifiedby = username, modifieddate = localtimestamp
        where complaintid = id;
        complaintno := hdr.complaintcode;
        return;
    end if;

    select * into h from jsonb_to_recordset(complainthdr) as t("COMPLAINTDATE" timestamp, "CITYID" integer, "PROSPECTTYPE_ID" integer,
        "RECEIPTDATE" timestamp, "DEALERID" integer, "PROSPECTID" integer, "CTYPEID" integer, "CASETYPEID" integer, "INVOICEID" integer,
        "COMPLAINTREMARK" text, "APPROVEVALUE" numeric, "ATTACHEDDOCUMENT" text, "CREATEDBY" text, "CREATEDDATE" timestamp,
        "MODIFIEDBY" text, "COMPLAINT_SOURCE" text) limit 1;
    if coalesce(id, 0) = 0 then
        insert into dbo.complaint_hdr (complaintcode, complaintdate, cityid, prospecttype_id, receipt_date, dealerid, prospectid, ctypeid,
            casetypeid, invoiceid, complaintremark, complaintstatus, approvevalue, attacheddocument, createdby, createddate, approvedlevel,
            plantid, complaint_source, normdays, creatorid)
        select 'CMP/' || yr || '/' || lpad((coalesce(max(substr(c.complaintcode, 10)::integer), 0) + 1)::text, 5, '0'),
            coalesce(h."COMPLAINTDATE", localtimestamp), h."CITYID", h."PROSPECTTYPE_ID", h."RECEIPTDATE", h."DEALERID", nullif(h."PROSPECTID", 0),
            h."CTYPEID", h."CASETYPEID", nullif(h."INVOICEID", 0), h."COMPLAINTREMARK", 1, nullif(h."APPROVEVALUE", 0), h."ATTACHEDDOCUMENT",
            coalesce(h."CREATEDBY", username), coalesce(h."CREATEDDATE", localtimestamp), 0,
            (select ct.plantid from dbo.cm_casetype ct where ct.casetypeid = h."CASETYPEID"), h."COMPLAINT_SOURCE",
            (select ct.approvaldays from dbo.cm_casetype ct where ct.casetypeid = h."CASETYPEID"), userid
        from dbo.complaint_hdr c where c.complaintcode like 'CMP/' || yr || '/%'
        returning complaintid into id;
        -- The approval steps: the latest revision of the case type that holds the zone of the complaint's city.
        select max(m.revision) into rev from dbo.casetype_zone_mapping m
            join dbo.cm_zone_state zs on zs.zone_id = m.zoneid
            join dbo.cm_district di on di.state_id = zs.state_id
            join dbo.cm_city ci on ci.district_id = di.district_id
        where m.casetypeid = h."CASETYPEID" and ci.city_id = h."CITYID";
        insert into dbo.complaint_approval (complaintid, approvalid, followupid, approvallevel, assignfrom_date, assignto_date,
                                            approvalstatus, createdby, createddate, departmentid)
        select id, e.empid, e.followupid, row_number() over w,
            localtimestamp + make_interval(days => (coalesce(sum(e.workingdays) over w, 0) - coalesce(e.workingdays, 0))::integer),
            localtimestamp + make_interval(days => coalesce(sum(e.workingdays) over w, 0)::integer),
            0, username, localtimestamp, e.departmentid
        from dbo.casetype_emp_mapping e where e.casetypeid = h."CASETYPEID" and e.revision = rev
        window w as (order by e.displayorder, e.caseempid);
    else
        update dbo.complaint_hdr set complaintdate = coalesce(h."COMPLAINTDATE", complaintdate), cityid = h."CITYID",
            prospecttype_id = h."PROSPECTTYPE_ID", receipt_date = h."RECEIPTDATE", dealerid = h."DEALERID", prospectid = nullif(h."PROSPECTID", 0),
            ctypeid = h."CTYPEID", invoiceid = nullif(h."INVOICEID", 0), complaintremark = h."COMPLAINTREMARK",
            attacheddocument = h."ATTACHEDDOCUMENT", modifiedby = coalesce(h."MODIFIEDBY", username), modifieddate = localtimestamp
        where complaintid = id;
        delete from dbo.complaint_dtl_attachment a using dbo.complaint_dtl l where a.cdtlid = l.cdtlid and l.complaintid = id;
        delete from dbo.complaint_dtl where complaintid = id;
    end if;
    -- The lines, each with its image as an attachment.
    for d in select * from jsonb_to_recordset(complaintdtl) as t("PARTID" integer, "RATING" integer, "IMAGENAME" text, "IMAGEPATH" text,
        "IMAGETYPE" text, "REMARKS" text, "CREATEDBY" text, "CREATEDDATE" timestamp, "INVQTY" numeric, "INVRATE" numeric,
        "CLAIMQTY" numeric, "CLAIMVALUE" numeric, "QUALITYRATING" integer, "INVOICEID" integer)
    loop
        insert into dbo.complaint_dtl (complaintid, partid, rating, remarks, createdby, createddate, inv_qty, inv_rate, claim_qty,
                                       claim_value, qualityrating, invoice_id)
        values (id, d."PARTID", coalesce(d."RATING", 0), d."REMARKS", coalesce(d."CREATEDBY", username), coalesce(d."CREATEDDATE", localtimestamp),
                d."INVQTY", d."INVRATE", d."CLAIMQTY", d."CLAIMVALUE", d."QUALITYRATING", nullif(d."INVOICEID", 0))
        returning cdtlid into line;
        if coalesce(d."IMAGEPATH", d."IMAGENAME", '') <> '' then
            insert into dbo.complaint_dtl_attachment (cdtlid, imagename, imagepath, imagetype, createdby, createddate)
            values (line, d."IMAGENAME", d."IMAGEPATH", d."IMAGETYPE", coalesce(d."CREATEDBY", username), localtimestamp);
        end if;
    end loop;
    select complaintcode into complaintno from dbo.complaint_hdr where complaintid = id;
end;
$$;

-- The complaints a user sees: those the user raised, those of the user's dealer or cities, and those the user's
-- employee approves; newest first.
create function dbo.usp_complaint_getcomplaintviewbyuserid(userid integer)
returns setof dbo.complaint_hdr language sql stable as $$
    select c.* from dbo.complaint_hdr c, dbo.adm_user u
    where u.user_id = userid
      and (c.creatorid = u.user_id or c.dealerid = u.dealer_id
           or exists (select 1 from dbo.adm_user_area a where a.user_id = u.user_id and a.city_id = c.cityid and a.isactive = 'Y')
           or exists (select 1 from dbo.complaint_approval a where a.complaintid = c.complaintid and u.emp_id in (a.approvalid, a.followupid)))
    order by c.complaintdate desc, c.complaintid desc;
$$;

-- The complaints in a user's approval screens: 1 those whose current step waits for the user's employee,
-- 2 those whose step the user's employee has already approved or rejected, any other screen all the user's steps.
create function dbo.usp_complaint_getcomplaintlistbyuserid(screenno integer, userid integer)
returns setof dbo.complaint_hdr language sql stable as $$
    select c.* from dbo.complaint_hdr c
    where exists (select 1 from dbo.complaint_approval a join dbo.adm_user u on u.user_id = userid and u.emp_id in (a.approvalid, a.followupid)
                  where a.complaintid = c.complaintid
                    and case screenno when 1 then a.approvalstatus = 0 and c.complaintstatus = 1 and a.approvallevel = coalesce(c.approvedlevel, 0) + 1
                                      when 2 then a.approvalstatus <> 0
                                      else true end)
    order by c.complaintdate desc, c.complaintid desc;
$$;

-- A complaint's lines with the first image of each, their invoice and its receipt date.
create function dbo.usp_getcomplaintbycomplaintid(compalintid integer)
returns table (cdtlid integer, complaintid integer, partid integer, rating integer, remarks text, createdby text, createddate timestamp,
               modifiedby text, modifieddate timestamp, inv_qty numeric, inv_rate numeric, claim_qty numeric, claim_value numeric,
               qualityrating integer, invoice_id integer, imagename text, imagepath text, imagetype text, invoiceid integer,
               receipt_date timestamp)
language sql stable as $$
    select l.cdtlid, l.complaintid, l.partid, l.rating, l.remarks, l.createdby, l.createddate, l.modifiedby, l.modifieddate,
           l.inv_qty, l.inv_rate, l.claim_qty, l.claim_value, l.qualityrating, l.invoice_id, a.imagename, a.imagepath, a.imagetype,
           coalesce(l.invoice_id, h.invoiceid), h.receipt_date
    from dbo.complaint_dtl l
    join dbo.complaint_hdr h on h.complaintid = l.complaintid
    left join lateral (select * from dbo.complaint_dtl_attachment x where x.cdtlid = l.cdtlid order by x.cdtlattid limit 1) a on true
    where l.complaintid = compalintid
    order by l.cdtlid;
$$;

-- A complaint's approval steps in level order, with the approver, follow-up employee, department and status.
create function dbo.usp_comaplint_approvalhistory(complaintid integer)
returns table (complaint_appid integer, complaintid integer, approvalid integer, approvername text, followupid integer,
               followupname text, departmentid integer, departmentname text, approvallevel integer, assignfrom_date timestamp,
               assignto_date timestamp, approveddate timestamp, approvalstatus integer, approvalstatusname text, approvedvalue numeric,
               approvalremarks text, creditnotenumber text, creditnotedate timestamp)
language sql stable as $$
    select a.complaint_appid, a.complaintid, a.approvalid, e.empname, a.followupid, f.empname, a.departmentid, d.departmentname,
           a.approvallevel, a.assignfrom_date, a.assignto_date, a.approveddate, a.approvalstatus,
           case a.approvalstatus when 0 then 'Pending' when 1 then 'Approved' else 'Rejected' end,
           a.approvedvalue, a.approvalremarks, a.creditnotenumber, a.creditnotedate
    from dbo.complaint_approval a
    left join dbo.cm_emp e on e.emp_id = a.approvalid
    left join dbo.cm_emp f on f.emp_id = a.followupid
    left join dbo.cm_department d on d.department_id = a.departmentid
    where a.complaintid = $1
    order by a.approvallevel;
$$;

-- How many complaints of a case type for a customer (a dealer or a prospect of the given type) still wait for approval.
create function dbo.usp_complaint_iscomplaintapprovalexsist(casetypeid integer, customerid integer, customertypeid integer)
returns table (exsistcount integer) language sql stable as $$
    select count(*)::integer from dbo.complaint_hdr c
    where c.casetypeid = $1 and c.complaintstatus = 1 and c.prospecttype_id is not distinct from $3
      and $2 in (c.dealerid, c.prospectid);
$$;

-- Deletes a complaint with its lines, their attachments and its approval steps.
create function dbo.usp_deletecomplaint(complaintid integer)
returns void language sql as $$
    delete from dbo.complaint_dtl_attachment a using dbo.complaint_dtl l where a.cdtlid = l.cdtlid and l.complaintid = $1;
    delete from dbo.complaint_dtl l where l.complaintid = $1;
    delete from dbo.complaint_approval a where a.complaintid = $1;
    delete from dbo.complaint_hdr h where h.complaintid = $1;
$$;
