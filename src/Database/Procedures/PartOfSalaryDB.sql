-- Procedures that PartOfSalaryDB calls.

-- Saves a part-of-salary entry: adds the header (POSID 0, in the employee's plant) or updates it, then
-- adds the detail rows with POSDTLID 0 and updates the others.
create function dbo.pos_insertupdate(poshdr jsonb, posdtl jsonb)
returns void language plpgsql as $$
declare
    h record;
    id integer;
begin
    select * into h from jsonb_to_recordset(poshdr) as t("POSID" integer, "EMPID" integer, "FINACIALYEAR" integer,
        "ISACRIVE" text, "CREATEDBY" text, "CREATEDDATE" timestamp, "MODIFIEDBY" text, "MODIFIEDDATE" timestamp);
    if found and coalesce(h."POSID", 0) = 0 then
        insert into dbo.pos_hdr (empid, finacialyear, isactive, createdby, createddate, plantid)
        values (h."EMPID", h."FINACIALYEAR", h."ISACRIVE", h."CREATEDBY", coalesce(h."CREATEDDATE", now()),
                (select plant_id from dbo.cm_emp where emp_id = h."EMPID"))
        returning posid into id;
    elsif found then
        id := h."POSID";
        update dbo.pos_hdr set empid = h."EMPID", finacialyear = h."FINACIALYEAR", isactive = h."ISACRIVE",
               modifiedby = h."MODIFIEDBY", modifieddate = h."MODIFIEDDATE"
        where posid = id;
    end if;

    update dbo.pos_dtl p set month = d."MONTH", amount = d."AMOUNT", accountid = d."ACCOUNTID", remarks = d."REMARKS"
    from jsonb_to_recordset(posdtl) as d("POSDTLID" integer, "MONTH" integer, "AMOUNT" numeric,
                                         "ACCOUNTID" integer, "REMARKS" text)
    where p.posdtlid = d."POSDTLID" and d."POSDTLID" > 0;

    insert into dbo.pos_dtl (pos_id, month, amount, accountid, remarks)
    select coalesce(id, d."POSID"), d."MONTH", d."AMOUNT", d."ACCOUNTID", d."REMARKS"
    from jsonb_to_recordset(posdtl) as d("POSDTLID" integer, "POSID" integer, "MONTH" integer, "AMOUNT" numeric,
                                         "ACCOUNTID" integer, "REMARKS" text)
    where coalesce(d."POSDTLID", 0) = 0;
end $$;

-- Adds (actionname 'INSERT'), updates ('UPDATE': header, listed details saved, unlisted ones removed)
-- or deletes ('DELETE') a salary bill; a new bill is numbered POS + its id in six digits, in the
-- employee's plant. Returns the bill's code.
create function dbo.usp_posbill_insertupdate(posbillhdr jsonb, posbilldtl jsonb, actionname text,
                                             out posbillcode text)
language plpgsql as $$
declare
    h record;
    id integer;
begin
    select * into h from jsonb_to_recordset(posbillhdr) as t("POSBILLHDRID" integer, "REFDATE" timestamp,
        "EMPID" integer, "FINANCIALYEARID" integer, "REMARKS" text, "CREATORID" integer, "CREATEDDATE" timestamp,
        "CREATEDBY" text, "MODIFIEDDATE" timestamp, "MODIFIEDBY" text, "ATTACHMENT" text);
    id := h."POSBILLHDRID";
    if upper(actionname) = 'DELETE' then
        select b.posbillcode into posbillcode from dbo.pos_bill_hdr b where b.posbillhdrid = id;
        delete from dbo.pos_bill_approval where posbillhdrid = id;
        delete from dbo.pos_bill_dtl where posbillhdr_id = id;
        delete from dbo.pos_bill_hdr where posbillhdrid = id;
        posbillcode := coalesce(posbillcode, '');
        return;
    elsif upper(actionname) = 'INSERT' or coalesce(id, 0) = 0 then
        insert into dbo.pos_bill_hdr (refdate, empid, financialyearid, remarks, creatorid, createddate, createdby,
                                      attachment, plantid)
        values (h."REFDATE", h."EMPID", h."FINANCIALYEARID", h."REMARKS", h."CREATORID",
                coalesce(h."CREATEDDATE", now()), h."CREATEDBY", h."ATTACHMENT",
                (select plant_id from dbo.cm_emp where emp_id = h."EMPID"))
        returning posbillhdrid into id;
        update dbo.pos_bill_hdr set posbillcode = 'POS' || lpad(id::text, 6, '0') where posbillhdrid = id;
    else
        update dbo.pos_bill_hdr set refdate = h."REFDATE", empid = h."EMPID", financialyearid = h."FINANCIALYEARID",
               remarks = h."REMARKS", attachment = h."ATTACHMENT", modifieddate = h."MODIFIEDDATE",
               modifiedby = h."MODIFIEDBY"
        where posbillhdrid = id;
    end if;

    drop table if exists pos_bill_rows;
    create temp table pos_bill_rows on commit drop as
        select * from jsonb_to_recordset(posbilldtl) as d("POSBILLDTL" integer, "ACCOUNTID" integer,
            "FROMMONTH" integer, "TOMONTH" integer, "EXPAMOUNT" numeric, "RECEIPTDATE" timestamp,
            "RECIVEDBYID" integer, "STATUS" integer, "REMARKS" text, "CREATEDDATE" timestamp, "CREATEDBY" text,
            "MODIFIEDDATE" timestamp, "MODIFIEDBY" text);

    delete from dbo.pos_bill_dtl b where b.posbillhdr_id = id
        and b.posbilldtl not in (select coalesce(r."POSBILLDTL", 0) from pos_bill_rows r);
    update dbo.pos_bill_dtl b set accountid = r."ACCOUNTID", frommonth = r."FROMMONTH", tomonth = r."TOMONTH",
           expamount = r."EXPAMOUNT", receiptdate = r."RECEIPTDATE", recivedbyid = r."RECIVEDBYID",
           status = r."STATUS", remarks = r."REMARKS", modifieddate = r."MODIFIEDDATE", modifiedby = r."MODIFIEDBY"
    from pos_bill_rows r where b.posbilldtl = r."POSBILLDTL" and b.posbillhdr_id = id;
    insert into dbo.pos_bill_dtl (posbillhdr_id, accountid, frommonth, tomonth, expamount, receiptdate, recivedbyid,
                                  status, remarks, createddate, createdby)
    select id, r."ACCOUNTID", r."FROMMONTH", r."TOMONTH", r."EXPAMOUNT", r."RECEIPTDATE", r."RECIVEDBYID",
           r."STATUS", r."REMARKS", coalesce(r."CREATEDDATE", now()), r."CREATEDBY"
    from pos_bill_rows r where coalesce(r."POSBILLDTL", 0) = 0;

    select b.posbillcode into posbillcode from dbo.pos_bill_hdr b where b.posbillhdrid = id;
end $$;

-- Imports part-of-salary amounts from Excel rows (employee code, financial year text, account name,
-- month, amount, remarks): finds or adds the employee's entry for the year and sets the amount of each
-- month and account. Returns the entries touched; rows naming no known employee, year or account are skipped.
create function dbo.usp_pos_excelimport(posexcelimport jsonb, createdby text)
returns setof dbo.pos_hdr language plpgsql as $$
begin
    drop table if exists pos_import;
    create temp table pos_import on commit drop as
    select e.emp_id, e.plant_id, y.finacialid, a.accountid, x."MONTH" as month, x."AMOUNT" as amount,
           x."REMARKS" as remarks
    from jsonb_to_recordset(posexcelimport) as x("EMPCODE" text, "FINACIALYEAR" text, "ACCOUNTNAME" text,
                                                 "MONTH" integer, "AMOUNT" numeric, "REMARKS" text)
    join dbo.cm_emp e on e.empcode = x."EMPCODE"
    join dbo.mst_finacialyer y on y.finacialyear = x."FINACIALYEAR"
    join dbo.cm_account a on a.accountname = x."ACCOUNTNAME";

    insert into dbo.pos_hdr (empid, finacialyear, isactive, createdby, createddate, plantid)
    select distinct i.emp_id, i.finacialid, 'Y', usp_pos_excelimport.createdby, now(), i.plant_id from pos_import i
    where not exists (select 1 from dbo.pos_hdr h where h.empid = i.emp_id and h.finacialyear = i.finacialid);

    update dbo.pos_dtl d set amount = i.amount, remarks = i.remarks
    from pos_import i join dbo.pos_hdr h on h.empid = i.emp_id and h.finacialyear = i.finacialid
    where d.pos_id = h.posid and d.month = i.month and d.accountid = i.accountid;

    insert into dbo.pos_dtl (pos_id, month, amount, accountid, remarks)
    select h.posid, i.month, i.amount, i.accountid, i.remarks
    from pos_import i join dbo.pos_hdr h on h.empid = i.emp_id and h.finacialyear = i.finacialid
    where not exists (select 1 from dbo.pos_dtl d where d.pos_id = h.posid and d.month = i.month
                                                     and d.accountid = i.accountid);

    return query select h.* from dbo.pos_hdr h
        where exists (select 1 from pos_import i where i.emp_id = h.empid and i.finacialid = h.finacialyear)
        order by h.posid;
end $$;

-- The part-of-salary entries of the user's plant (every entry for a user with no plant).
create function dbo.usp_pos_getposlistbyuserid(userid integer)
returns setof dbo.pos_hdr language sql stable as $$
    select h.* from dbo.pos_hdr h
    where h.plantid = dbo.emp_userplant(userid) or dbo.emp_userplant(userid) is null
    order by h.posid desc;
$$;

-- The salary bills waiting on approval screen screenno (= approval level of function code 'POS') for a
-- user who holds that level's field role: bills with a detail at the level's status number (or, where
-- none is set, the level number).
create function dbo.usp_pos_getbillbyscreenno(screenno integer, userid integer)
returns setof dbo.pos_bill_hdr language sql stable as $$
    select b.* from dbo.pos_bill_hdr b
    where exists (
        select 1 from dbo.mst_approval_fnc f
        join dbo.mst_approval_hdr a on a.fnc_id = f.fnc_id and a.approvallevel = screenno
                                     and coalesce(a.isactive, 'Y') = 'Y'
        join dbo.mst_fieldrole_hier r on r.fnc_id = f.fnc_id and r.field_role = a.field_role and r.user_id = userid
                                       and (r.valid_to is null or r.valid_to > now())
        join dbo.pos_bill_dtl d on d.posbillhdr_id = b.posbillhdrid
                                 and d.status = coalesce(a.status_number, a.approvallevel)
        where f.code = 'POS')
    order by b.posbillhdrid;
$$;

-- A bill's amounts to approve: one row per account and detail status, with the sum of its expense
-- amounts and the last approval given to that account (approver, remarks), if any.
create function dbo.usp_pos_getallbillforapprovalbybillhdrid(posbillhdrid integer)
returns table (posbillapprovalid integer, posbillhdrid integer, accountid integer, approvedbyid integer,
               approveddate timestamp, approvedstatus integer, approvedamount numeric, remarks text,
               createddate timestamp, createdby text, modifieddate timestamp, modifiedby text,
               posbilldtlstatus integer, accountname text)
language sql stable as $$
    select coalesce(l.posbillapprovalid, 0), d.posbillhdr_id, d.accountid, coalesce(l.approvedbyid, 0),
           coalesce(l.approveddate, localtimestamp(3)), d.status, sum(d.expamount), l.remarks,
           coalesce(l.createddate, localtimestamp(3)), l.createdby, l.modifieddate, l.modifiedby, d.status,
           a.accountname
    from dbo.pos_bill_dtl d
    left join dbo.cm_account a on a.accountid = d.accountid
    left join lateral (select * from dbo.pos_bill_approval p
                       where p.posbillhdrid = d.posbillhdr_id and p.accountid = d.accountid
                       order by p.posbillapprovalid desc limit 1) l on true
    where d.posbillhdr_id = usp_pos_getallbillforapprovalbybillhdrid.posbillhdrid and d.accountid is not null
    group by d.posbillhdr_id, d.accountid, d.status, a.accountname, l.posbillapprovalid, l.approvedbyid,
             l.approveddate, l.remarks, l.createddate, l.createdby, l.modifieddate, l.modifiedby
    order by d.accountid, d.status;
$$;
