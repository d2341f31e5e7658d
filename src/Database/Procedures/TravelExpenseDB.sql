-- Procedures that TravelExpenseDB calls.

-- An expense's detail XML as a document: rows are the root's child elements, their values child elements named
-- like the business object's properties (as XmlSerializer writes a list of them); none gives an empty document.
create function dbo.travel_xml(x text) returns xml language sql immutable as $$
    select coalesce(nullif(trim(regexp_replace(x, '^\s*<\?xml[^>]*\?>', '')), ''), '<rows/>')::xml;
$$;

-- The approval levels of an expense: the active approval mapping of its claimant's designation.
create function dbo.travelexp_levels(expid integer) returns setof dbo.travel_approval_dtl language sql stable as $$
    select d.* from dbo.travel_exp_hdr h
    join dbo.adm_user u on u.user_id = h.createdid
    join dbo.cm_emp e on e.emp_id = u.emp_id
    join dbo.travel_approval_hdr m on m.designationid = e.designation_id and m.isactive = 'Y'
    join dbo.travel_approval_dtl d on d.tvlapprovalid = m.tvlapprovalid
    where h.trvlexpid = expid;
$$;

-- The level at which a user approves an expense: that of the user's designation, for a user of the expense's plant.
create function dbo.travelexp_approverlevel(expid integer, approverid integer) returns integer language sql stable as $$
    select min(l.approvallevel) from dbo.travelexp_levels(expid) l
    join dbo.adm_user u on u.user_id = approverid
    join dbo.cm_emp e on e.emp_id = u.emp_id and e.designation_id = l.approval_designationid
    join dbo.travel_exp_hdr h on h.trvlexpid = expid and h.plantid is not distinct from dbo.emp_userplant(approverid);
$$;

-- The active travel norm of a user's designation (the latest one).
create function dbo.travel_usernorm(userid integer) returns integer language sql stable as $$
    select n.travelnormsid from dbo.adm_user u join dbo.cm_emp e on e.emp_id = u.emp_id
    join dbo.travelnorms_hdr n on n.designationid = e.designation_id and n.isactive = 'Y'
    where u.user_id = $1 order by n.travelnormsid desc limit 1;
$$;

-- Saves a travel expense. Statuses: 1 saved, 2 submitted, 3 approved, 4 rejected.
-- Mode 'APPROVAL': the approver userid of a submitted expense's current level logs status 3 or 4 with the remarks;
-- an approval moves it to its next level, or approves it at the last (or a final) level; a rejection rejects it.
-- Anyone else changes nothing and gets an empty code.
-- Otherwise the claimant saves it: a new one (TRVLEXPID 0) gets the code TRV + its id in six digits and the user's
-- plant; its fares, travels, lodgings, tiffins and other expenses are replaced by the XML rows and its claimed
-- values under the norms (key = travel component id) by NORMEDVAL; a submitted one starts at approval level 1
-- and logs the claimant's remarks.
create function dbo.usp_travelexpense_insertupdate(trvlexpid integer, fromdate timestamp, todate timestamp, usercode text,
    userid integer, createdby text, totalamount numeric, xmltraveldetails text, xmltiffindetails text, xmllodgingdetails text,
    xmlotherdetails text, xmlfaredetails text, mode text, status text, remarks text, normedval jsonb, out travelexpcode text)
language plpgsql as $$
#variable_conflict use_column
declare
    eid integer := coalesce(trvlexpid, 0); st integer := nullif(status, '')::integer; usr integer := userid;
    who text := createdby; d1 timestamp := fromdate; d2 timestamp := todate; amt numeric := totalamount;
begin
    if upper(mode) = 'APPROVAL' then
        if not exists (select 1 from dbo.travel_exp_hdr h where h.trvlexpid = eid and h.status = 2 and h.approvallevel = dbo.travelexp_approverlevel(eid, usr)) then
            travelexpcode := '';
            return;
        end if;
        insert into dbo.travel_exp_approval (trvlexpid, approvalid, status, remarks, createdby, createddate) values (eid, usr, st, remarks, who, now());
        update dbo.travel_exp_hdr h set
            status = case when st = 3 and exists (select 1 from dbo.travelexp_levels(eid) l where l.approvallevel > h.approvallevel)
                               and not exists (select 1 from dbo.travelexp_levels(eid) l where l.approvallevel = h.approvallevel and l.isfinalapproval = 'Y')
                          then 2 else st end,
            approvallevel = h.approvallevel + case when st = 3 then 1 else 0 end, modifiedby = who, modifieddate = now()
        where h.trvlexpid = eid returning h.travelexpcode into travelexpcode;
        return;
    end if;
    if eid = 0 then
        insert into dbo.travel_exp_hdr (fromdate, todate, createdid, user_id, status, createdby, createddate, total_amount, plantid)
        values (d1, d2, usr, usr, st, who, now(), amt, dbo.emp_userplant(usr)) returning trvlexpid into eid;
        update dbo.travel_exp_hdr set travelexpcode = 'TRV' || lpad(eid::text, 6, '0') where trvlexpid = eid;
    else
        update dbo.travel_exp_hdr set fromdate = d1, todate = d2, status = st, total_amount = amt, modifiedby = who, modifieddate = now() where trvlexpid = eid;
        delete from dbo.travel_exp_detail where trvlexpid = eid;
        delete from dbo.travel_fare where trvlexpid = eid;
        delete from dbo.travel_lodging where trvlexpid = eid;
        delete from dbo.travel_tiffin where trvlexpid = eid;
        delete from dbo.travel_other where trvlexpid = eid;
        delete from dbo.travel_exp_normandvalue where trvlexpid = eid;
    end if;
    if st = 2 then
        update dbo.travel_exp_hdr set approvallevel = 1 where trvlexpid = eid;
        insert into dbo.travel_exp_approval (trvlexpid, approvalid, status, remarks, createdby, createddate) values (eid, usr, st, remarks, who, now());
    end if;
    insert into dbo.travel_exp_detail (trvlexpid, dsrdtlid, date, time, source, destination, travelmodeid, fare, remark, ticketno, distance, status, createdby, createddate, attachment)
    select eid, nullif(x."DSRDTLID", '')::integer, nullif(x."DATE", '')::timestamp, nullif(x."TIME", '')::interval::time, x."SOURCE", x."DESTINATION",
           nullif(x."TRAVELMODEID", '')::integer, nullif(x."FARE", '')::numeric, x."REMARK", x."TICKETNO", nullif(x."DISTANCE", '')::numeric, st, who, now(), x."ATTACHMENT"
    from xmltable('/*/*' passing dbo.travel_xml(xmltraveldetails) columns "DSRDTLID" text, "DATE" text, "TIME" text, "SOURCE" text,
         "DESTINATION" text, "TRAVELMODEID" text, "FARE" text, "REMARK" text, "TICKETNO" text, "DISTANCE" text, "ATTACHMENT" text) x;
    insert into dbo.travel_fare (trvlexpid, fromstation, tostation, depdate, deptime, arrdate, arvtime, travelmode, ticketno, fare, remark, createdby, createddate, status, attachment)
    select eid, nullif(x."FROMSTATION", '')::integer, nullif(x."TOSTATION", '')::integer, nullif(x."DEPDATE", '')::timestamp, x."DEPTIME",
           nullif(x."ARRDATE", '')::timestamp, x."ARVTIME", nullif(x."TRAVELMODE", '')::integer, x."TICKETNO", nullif(x."FARE", '')::numeric, x."REMARK", who, now(), st, x."ATTACHMENT"
    from xmltable('/*/*' passing dbo.travel_xml(xmlfaredetails) columns "FROMSTATION" text, "TOSTATION" text, "DEPDATE" text, "DEPTIME" text,
         "ARRDATE" text, "ARVTIME" text, "TRAVELMODE" text, "TICKETNO" text, "FARE" text, "REMARK" text, "ATTACHMENT" text) x;
    insert into dbo.travel_lodging (trvlexpid, cityid, fromdate, intime, todate, outtime, nightspent, amount, remark, daamount, status, createdby, createddate, attachment, locality, billno)
    select eid, nullif(x."CITYID", '')::integer, nullif(x."FROMDATE", '')::timestamp, x."INTIME", nullif(x."TODATE", '')::timestamp, x."OUTTIME",
           nullif(x."NIGHTSPENT", '')::integer, nullif(x."AMOUNT", '')::numeric, x."REMARK", nullif(x."DAAMOUNT", '')::numeric, st, who, now(), x."ATTACHMENT", x."LOCALITY", x."BILLNO"
    from xmltable('/*/*' passing dbo.travel_xml(xmllodgingdetails) columns "CITYID" text, "FROMDATE" text, "INTIME" text, "TODATE" text, "OUTTIME" text,
         "NIGHTSPENT" text, "AMOUNT" text, "REMARK" text, "DAAMOUNT" text, "ATTACHMENT" text, "LOCALITY" text, "BILLNO" text) x;
    insert into dbo.travel_tiffin (trvlexpid, expdate, amount, remark, status, createdby, createddate)
    select eid, nullif(x."EXPDATE", '')::timestamp, nullif(x."AMOUNT", '')::numeric, x."REMARK", st, who, now()
    from xmltable('/*/*' passing dbo.travel_xml(xmltiffindetails) columns "EXPDATE" text, "AMOUNT" text, "REMARK" text) x;
    insert into dbo.travel_other (trvlexpid, date, otherexp_amount, remark, createdby, createddate, status, attachment, accountid)
    select eid, nullif(x."DATE", '')::timestamp, nullif(x."OTHEREXP_AMOUNT", '')::numeric, x."REMARK", who, now(), st, x."ATTACHMENT", nullif(x."ACCOUNTID", '')::integer
    from xmltable('/*/*' passing dbo.travel_xml(xmlotherdetails) columns "DATE" text, "OTHEREXP_AMOUNT" text, "REMARK" text, "ATTACHMENT" text, "ACCOUNTID" text) x;
    insert into dbo.travel_exp_normandvalue (trvlexpid, travelcompid, normvalue, actualvalue, createdby, createddate)
    select eid, t."key"::integer, t."NormValue", t."ActualValue", who, now()
    from jsonb_to_recordset(coalesce(normedval, '[]')) as t("key" text, "NormValue" numeric, "ActualValue" numeric);
    select h.travelexpcode into travelexpcode from dbo.travel_exp_hdr h where h.trvlexpid = eid;
end $$;

-- The expenses a user claimed and those waiting (submitted) at the user's approval level, the latest first.
create function dbo.usp_gettravelexpensebyuser(userid integer)
returns table (trvlexpid integer, travelexpcode text, fromdate timestamp(3), todate timestamp(3), createdid integer, status text,
               createdby text, createddate timestamp(3), modifiedby text, modifieddate timestamp(3), total_amount numeric,
               user_id integer, approvallevel integer, plantid integer) language sql stable as $$
    select h.trvlexpid, h.travelexpcode, h.fromdate, h.todate, h.createdid, h.status::text, h.createdby, h.createddate,
           h.modifiedby, h.modifieddate, h.total_amount, h.user_id, h.approvallevel, h.plantid
    from dbo.travel_exp_hdr h
    where h.createdid = $1 or (h.status = 2 and dbo.travelexp_approverlevel(h.trvlexpid, $1) = h.approvallevel)
    order by h.trvlexpid desc;
$$;

-- The lines of each kind of an expense.
create function dbo.usp_get_tiffinexpbytravelexpid(travelexpid integer) returns setof dbo.travel_tiffin language sql stable as $$
    select * from dbo.travel_tiffin where trvlexpid = $1 order by tiffinexpid;
$$;
create function dbo.usp_get_lodgingexpbytravelexpid(travelexpid integer) returns setof dbo.travel_lodging language sql stable as $$
    select * from dbo.travel_lodging where trvlexpid = $1 order by travel_lodgingid;
$$;
create function dbo.usp_get_otherexpbytravelexpid(travelexpid integer) returns setof dbo.travel_other language sql stable as $$
    select * from dbo.travel_other where trvlexpid = $1 order by other_id;
$$;
-- (time as an interval: Npgsql reads a time as TimeOnly, which EF can't put in a TimeSpan)
create function dbo.usp_get_travelexpbytravelexpid(travelexpid integer)
returns table (trvlexpdetailid integer, trvlexpid integer, dsrdtlid integer, date timestamp(3), "time" interval, source text, destination text,
               travelmodeid integer, fare numeric, remark text, ticketno text, distance numeric, status integer, createdby text,
               createddate timestamp(3), attachment text) language sql stable as $$
    select d.trvlexpdetailid, d.trvlexpid, d.dsrdtlid, d.date, d.time, d.source, d.destination, d.travelmodeid, d.fare, d.remark, d.ticketno,
           d.distance, d.status, d.createdby, d.createddate, d.attachment
    from dbo.travel_exp_detail d where d.trvlexpid = $1 order by d.trvlexpdetailid;
$$;
create function dbo.usp_get_fareexpbytravelexpid(travelexpid integer) returns setof dbo.travel_fare language sql stable as $$
    select * from dbo.travel_fare where trvlexpid = $1 order by fareexpid;
$$;

-- DSR visits as travel expenses show them.
create view dbo.travel_dsrvisit as
    select dtlplan_id, planid, purpose, cityid, prospecttypeid, prospectname, shopno, contactperson, contactnumber, mobile, marketname,
           planintime, plantouttime, checkintime, checkouttime, is_palnnedvisit, statusnumber, remarks, createdby, createddate, modifiedby,
           modifieddate, r_dtlplanid, is_approve, approvalremarks, checkinlongitude, checkoutlongitude, checkintlatitude, checkoutlatitude,
           checkinaddress, checkoutaddress, actual_remarks, shopaddress, checkoutimage, checkoutsignature, marketvisittype, customerid
    from dbo.dsr_dtl;

-- The visits of a user's DSR plans dated within a range (by day; an open end is no limit).
create function dbo.travel_uservisits(userid integer, fromdate timestamp, todate timestamp) returns setof dbo.travel_dsrvisit language sql stable as $$
    select d.* from dbo.travel_dsrvisit d join dbo.dsr_hdr h on h.planid = d.planid
    where h.createrid = $1 and h.plandate::date between coalesce($2, h.plandate)::date and coalesce($3, h.plandate)::date
    order by h.plandate, d.dtlplan_id;
$$;

-- A user's approved visits (is_approve 'Y') within a range that no travel expense claims yet.
create function dbo.usp_getapproveddsrdtlbyuserid(userid integer, fromdate timestamp, todate timestamp) returns setof dbo.travel_dsrvisit language sql stable as $$
    select v.* from dbo.travel_uservisits($1, $2, $3) v
    where v.is_approve = 'Y' and not exists (select 1 from dbo.travel_exp_detail t where t.dsrdtlid = v.dtlplan_id);
$$;

-- A user's visits made (checked in) within a range that no travel expense but trvlexpid claims.
create function dbo.usp_getdsrdtlbyuserid(userid integer, fromdate timestamp, todate timestamp, trvlexpid integer) returns setof dbo.travel_dsrvisit language sql stable as $$
    select v.* from dbo.travel_uservisits($1, $2, $3) v
    where v.checkintime is not null
      and not exists (select 1 from dbo.travel_exp_detail t where t.dsrdtlid = v.dtlplan_id and t.trvlexpid is distinct from $4);
$$;

-- A user's visits made within a range that no travel expense claims yet (for a new expense).
create function dbo.usp_gettraveldsrdtlbyuserid(userid integer, fromdate timestamp, todate timestamp) returns setof dbo.travel_dsrvisit language sql stable as $$
    select * from dbo.usp_getdsrdtlbyuserid($1, $2, $3, 0);
$$;

-- The visits claimed in a user's expense.
create function dbo.usp_getravalexpensebyid(userid integer, trvlexpid integer) returns setof dbo.travel_dsrvisit language sql stable as $$
    select d.* from dbo.travel_dsrvisit d
    where d.dtlplan_id in (select t.dsrdtlid from dbo.travel_exp_detail t join dbo.travel_exp_hdr h on h.trvlexpid = t.trvlexpid
                           where t.trvlexpid = $2 and h.createdid = $1)
    order by d.dtlplan_id;
$$;

-- The latest approval step of an expense at an approval level (by its approver's level).
create function dbo.usp_get_approvalbytravelexpid(travelexpid integer, level integer) returns setof dbo.travel_exp_approval language sql stable as $$
    select a.* from dbo.travel_exp_approval a
    where a.trvlexpid = $1 and dbo.travelexp_approverlevel($1, a.approvalid) = $2
    order by a.trvlexpaprid desc limit 1;
$$;

-- The steps (submission, approvals, rejections) of an expense with their remarks, in order.
create function dbo.usp_travelexp_approvalremarks(travelexpid integer) returns setof dbo.travel_exp_approval language sql stable as $$
    select * from dbo.travel_exp_approval where trvlexpid = $1 order by trvlexpaprid;
$$;

-- The components of the user's norm with the norm's allowed value (city-class ones: the highest for the classes of
-- the expense's lodging cities) beside the value claimed in the expense.
create function dbo.usp_getnormsvalues(travelexpid integer, userid integer)
returns table (trvlexpid integer, travelcompid integer, normvalue numeric, actualvalue numeric) language sql stable as $$
    select $1, d.travelcompid,
           max(d.travelamount) filter (where d.cityclassid is null or d.cityclassid in
               (select c.cityclass_id from dbo.travel_lodging l join dbo.cm_city c on c.city_id = l.cityid where l.trvlexpid = $1)),
           (select sum(v.actualvalue) from dbo.travel_exp_normandvalue v where v.trvlexpid = $1 and v.travelcompid = d.travelcompid)
    from dbo.travelnorms_dtl d where d.travelnormsid = dbo.travel_usernorm($2)
    group by d.travelcompid order by d.travelcompid;
$$;

-- An expense's totals under its norms: normvalue the allowed (each claim up to its norm), actualvalue the claimed.
create function dbo.usp_getallownormvalue(travelexpid integer)
returns table (trvlexpid integer, normvalue numeric, actualvalue numeric) language sql stable as $$
    select $1, sum(least(v.actualvalue, v.normvalue)), sum(v.actualvalue) from dbo.travel_exp_normandvalue v where v.trvlexpid = $1;
$$;

-- The active travel modes of the user's norm.
create function dbo.usp_getnormstravelmode(userid integer) returns setof dbo.cm_travelmode language sql stable as $$
    select m.* from dbo.cm_travelmode m join dbo.travelnorms_modemap x on x.travelmodeid = m.travelmodeid
    where x.travelnormsid = dbo.travel_usernorm($1) and m.isactive = 'Y' order by m.travelmodename;
$$;

-- Replaces a user's pending (not yet saved) breakdown of other expenses of a day by the XML rows (ACCOUNTID, AMOUNT).
create function dbo.usp_otherdtl_insert(date timestamp, usercode text, createdby text, othrdtlxml text) returns void language sql as $$
    delete from dbo.travel_other_temp where date::date = $1::date and userid = (select u.user_id from dbo.adm_user u where u.usercode = $2);
    insert into dbo.travel_other_temp (accountid, amount, date, userid, createdby, createddate)
    select nullif(x."ACCOUNTID", '')::integer, nullif(x."AMOUNT", '')::numeric, $1, u.user_id, $3, now()
    from dbo.adm_user u, xmltable('/*/*' passing dbo.travel_xml($4) columns "ACCOUNTID" text, "AMOUNT" text) x
    where u.usercode = $2;
$$;

-- Moves a user's pending breakdown of a day under a saved other expense, replacing the one it had.
create function dbo.usp_insertupateotherdtl(otherexpid integer, userid integer, otherexpdate timestamp) returns void language sql as $$
    delete from dbo.travel_other_dtl where otherid = $1 and exists (select 1 from dbo.travel_other_temp t where t.userid = $2 and t.date::date = $3::date);
    insert into dbo.travel_other_dtl (otherid, accountid, amount, createdby, createddate, date, userid)
    select $1, t.accountid, t.amount, t.createdby, now(), t.date, t.userid from dbo.travel_other_temp t where t.userid = $2 and t.date::date = $3::date;
    delete from dbo.travel_other_temp where userid = $2 and date::date = $3::date;
$$;

-- A user's breakdown of other expenses of a day: the saved rows, then the pending ones (no otherid).
create function dbo.usp_getotherdtlbydate(date timestamp, userid integer) returns setof dbo.travel_other_dtl language sql stable as $$
    select * from dbo.travel_other_dtl where userid = $2 and date::date = $1::date
    union all
    select t.travelotherdtlid, t.otherid, t.accountid, t.amount, t.createdby, t.createddate, t.date, t.userid
    from dbo.travel_other_temp t where t.userid = $2 and t.date::date = $1::date;
$$;

-- The other expenses of the expense of a code.
create function dbo.usp_gettravelexpbycode(trvlcode text) returns setof dbo.travel_other language sql stable as $$
    select o.* from dbo.travel_other o join dbo.travel_exp_hdr h on h.trvlexpid = o.trvlexpid where h.travelexpcode = $1 order by o.other_id;
$$;

-- 'EXIST' when the user has an expense (not rejected) covering the date, else 'NOTEXIST'.
create function dbo.usp_istraveldateexist(fromdate timestamp, userid integer, out msg text) language sql stable as $$
    select case when exists (select 1 from dbo.travel_exp_hdr h where h.createdid = $2 and coalesce(h.status, 0) <> 4
                             and $1::date between h.fromdate::date and coalesce(h.todate, h.fromdate)::date)
                then 'EXIST' else 'NOTEXIST' end;
$$;
