-- Procedures that ClaimDB calls.

-- Saves a claim from its header row and lines. A new one (CLAIMID 0) gets the number CLM + its id in
-- six digits, today's date and its dealer's plant; an existing one gets its status and its lines replaced.
-- A claim that is not a draft (status 0) logs an approval step of its creator with the remarks.
create function dbo.usp_claim_insertupdate(claimhdr jsonb, claimdtl jsonb, remarks text, out claimno text) language plpgsql as $$
declare
    h record;
    id integer;
begin
    select * into h from jsonb_to_recordset(claimhdr) as t("CLAIMID" integer, "DEALERID" integer, "PROSPECTTYPEID" text,
        "PROSPECTID" text, "CLAIMSTATUSID" integer, "BP_REMARKS" text, "CREATEDBY" text, "CREATORID" integer,
        "TRANSPORTERNAME" text, "GR_RRNO" text, "GRRRDATE" timestamp, "DOCNO" text, "DOCDATE" timestamp, "F_TOPAIDAMT" numeric,
        "F_TOAMT" numeric, "NOCASES" text, "WEIGHTKG" text, "INVOICENO" text, "INVOICEDATE" timestamp, "INVOICEAMT" numeric,
        "PROSPECTNAME" text, "PROSPECTADDRESS" text, "GATEENTRYNO" text, "GATEENTRYDATE" timestamp, "OURSRNO" text, "OURSRDATE" timestamp,
        "OURREMARK" text, "TOTALDLRCLAIMQTY" numeric, "TOTALHORCVQTY" numeric, "RM_REMARKS" text, "TOTALVALUERECIVED" numeric,
        "TOTALVALUECLAIM" numeric);
    if coalesce(h."CLAIMID", 0) = 0 then
        insert into dbo.claim_hdr (claimdate, dealerid, prospecttype_id, prospectid, claimstatusid, plantid, remarks, createdby, createddate)
        values (now(), h."DEALERID", nullif(h."PROSPECTTYPEID", '')::integer, nullif(h."PROSPECTID", '')::integer,
            coalesce(h."CLAIMSTATUSID", 0), (select d.plant_id from dbo.adm_dealer d where d.dealer_id = h."DEALERID"),
            h."BP_REMARKS", h."CREATEDBY", now())
        returning claim_hdr.claimid into id;
        update dbo.claim_hdr c set claimno = 'CLM' || lpad(id::text, 6, '0') where c.claimid = id;
    else
        id := h."CLAIMID";
        update dbo.claim_hdr c set claimstatusid = coalesce(h."CLAIMSTATUSID", c.claimstatusid), remarks = coalesce(h."BP_REMARKS", c.remarks),
            modifiedby = h."CREATEDBY", modifieddate = now()
        where c.claimid = id;
        delete from dbo.claim_dtl l where l.claimid = id;
    end if;
    -- The header's own fields, as the row sends them, on insert and on update.
    update dbo.claim_hdr c set transportername = h."TRANSPORTERNAME", gr_rrno = h."GR_RRNO", grrrdate = h."GRRRDATE", docno = h."DOCNO",
        docdate = h."DOCDATE", f_topaidamt = h."F_TOPAIDAMT", f_toamt = h."F_TOAMT", nocases = h."NOCASES", weightkg = h."WEIGHTKG",
        bp_remarks = h."BP_REMARKS", invoiceno = h."INVOICENO", invoicedate = h."INVOICEDATE", invoiceamt = h."INVOICEAMT",
        prospectname = h."PROSPECTNAME", prospectaddress = h."PROSPECTADDRESS", gateentryno = h."GATEENTRYNO", gateentrydate = h."GATEENTRYDATE",
        oursrno = h."OURSRNO", oursrdate = h."OURSRDATE", ourremark = h."OURREMARK", totaldlrclaimqty = h."TOTALDLRCLAIMQTY",
        totalhorcvqty = h."TOTALHORCVQTY", rm_remarks = h."RM_REMARKS", totalvaluerecived = h."TOTALVALUERECIVED", totalvalueclaim = h."TOTALVALUECLAIM"
    where c.claimid = id;

    insert into dbo.claim_dtl (claimid, part_id, claimreasonid, rejectedqty, freshqty, totalqty, focqty, rcvrejectedqty, rcvfreshqty,
        rcvfocqty, rcvtotalqty, totaldiffqty, actclaimreasonid, itemrate, itemvalueclaim, itemvaluerecived, remarks)
    select id, d."PART_ID", d."CLAIMREASONID", d."REJECTEDQTY", d."FRESHQTY", d."TOTALQTY", d."FOCQTY", d."RCVREJECTEDQTY", d."RCVFRESHQTY",
        d."RCVFOCQTY", d."RCVTOTALQTY", d."TOTALDIFFQTY", nullif(d."ACTCLAIMREASONID", 0), d."ITEMRATE", d."ITEMVALUECLAIM",
        d."ITEMVALUERECIVED", d."REMARKS"
    from jsonb_to_recordset(coalesce(claimdtl, '[]')) as d("PART_ID" integer, "CLAIMREASONID" integer, "REJECTEDQTY" numeric,
        "FRESHQTY" numeric, "TOTALQTY" numeric, "FOCQTY" numeric, "RCVREJECTEDQTY" numeric, "RCVFRESHQTY" numeric, "RCVFOCQTY" numeric,
        "RCVTOTALQTY" numeric, "TOTALDIFFQTY" numeric, "ACTCLAIMREASONID" integer, "ITEMRATE" numeric, "ITEMVALUECLAIM" numeric,
        "ITEMVALUERECIVED" numeric, "REMARKS" text);

    if coalesce(h."CLAIMSTATUSID", 0) <> 0 then
        insert into dbo.claim_approval (approverid, claimid, approvedate, remarks) values (h."CREATORID", id, now(), remarks);
    end if;
    select c.claimno into claimno from dbo.claim_hdr c where c.claimid = id;
end $$;

-- Removes a claim reason's sub-category mappings (before they are saved again).
create function dbo.usp_claimreason_deletemappingbyclaimreasonid(claimreasonid integer) returns void language sql as $$
    delete from dbo.claimreason_subcategory_mappping m where m.claimreasonid = usp_claimreason_deletemappingbyclaimreasonid.claimreasonid;
$$;

-- The parts that were invoiced to a dealer.
create function dbo.usp_getallinvoicedpartbydealerid(dealerid integer) returns setof dbo.pa_part language sql stable as $$
    select p.* from dbo.pa_part p
    where exists (select 1 from dbo.invoice_dtl l join dbo.invoice_hdr h on h.invoice_id = l.invoice_id
                  where l.partid = p.part_id and h.dealerid = usp_getallinvoicedpartbydealerid.dealerid)
    order by p.partnumber;
$$;

-- The claims (not drafts, status 0) that a user may approve: of dealers that are the user's own, of the
-- user's employee plant or in the user's areas (cities), the latest first.
create function dbo.usp_getclaimlistbyuserid(userid integer) returns setof dbo.claim_hdr language sql stable as $$
    select c.* from dbo.claim_hdr c
    join dbo.adm_dealer d on d.dealer_id = c.dealerid
    join dbo.adm_user u on u.user_id = userid
    where coalesce(c.claimstatusid, 0) <> 0
      and (u.dealer_id = d.dealer_id
           or d.plant_id = (select e.plant_id from dbo.cm_emp e where e.emp_id = u.emp_id)
           or exists (select 1 from dbo.adm_dealer_address a join dbo.adm_user_area ua on ua.city_id = a.city_id
                      where a.dealer_id = d.dealer_id and ua.user_id = u.user_id and coalesce(ua.isactive, 'Y') = 'Y'))
    order by c.claimdate desc, c.claimid desc;
$$;

-- The active claim reasons mapped to a part's sub-category (the part's own, else its family's).
create function dbo.usp_getclaimreasonbypartid(partid integer) returns setof dbo.cm_claimreason language sql stable as $$
    select r.* from dbo.cm_claimreason r
    where r.isactive = 'Y'
      and exists (select 1 from dbo.claimreason_subcategory_mappping m, dbo.pa_part p
                  left join dbo.cm_part_family f on f.partfamily_id = p.partfamily_id
                  where p.part_id = partid and m.claimreasonid = r.claimreasonid
                    and m.subcategory_id = coalesce(p.subcategoryid, f.subcategory_id))
    order by r.claimreasonname;
$$;

-- The rejected lines of a claim, by claim number, with part and reason.
create function dbo.usp_getrejectiondtlbyclaimid(claimnumber text)
returns table (claimno text, claimdtlid integer, part_id integer, partnumber text, partdescription text, claimreasonname text,
               rejectedqty numeric, rcvrejectedqty numeric, itemrate numeric, itemvaluerecived numeric)
language sql stable as $$
    select c.claimno, l.claimdtlid, l.part_id, p.partnumber, p.partdescription, r.claimreasonname, l.rejectedqty, l.rcvrejectedqty,
        l.itemrate, l.itemvaluerecived
    from dbo.claim_hdr c join dbo.claim_dtl l on l.claimid = c.claimid
    left join dbo.pa_part p on p.part_id = l.part_id
    left join dbo.cm_claimreason r on r.claimreasonid = coalesce(l.actclaimreasonid, l.claimreasonid)
    where c.claimno = claimnumber and coalesce(l.rejectedqty, 0) > 0
    order by l.claimdtlid;
$$;

-- Claim lines from an uploaded table (PARTNUMBER, REJECTEDQTY, FRESHQTY, FOCQTY): first cursor the lines of
-- known parts priced at the part's unit price on the dealer's latest invoice of it (else its MRP), with
-- total quantity and claimed value; second cursor the part numbers not found.
create function dbo.usp_po_getclaimexcel(claimnexcel jsonb, dealerid integer) returns setof refcursor language plpgsql as $$
declare
    lines refcursor := 'claimexcel_lines';
    unknown refcursor := 'claimexcel_unknown';
begin
    create temp table if not exists claimexcel_rows (partnumber text, rejectedqty numeric, freshqty numeric, focqty numeric) on commit drop;
    delete from claimexcel_rows;
    insert into claimexcel_rows
    select trim(x."PARTNUMBER"), coalesce(x."REJECTEDQTY", 0), coalesce(x."FRESHQTY", 0), coalesce(x."FOCQTY", 0)
    from jsonb_to_recordset(coalesce(claimnexcel, '[]')) as x("PARTNUMBER" text, "REJECTEDQTY" numeric, "FRESHQTY" numeric, "FOCQTY" numeric);

    open lines for
    select p.part_id, p.partnumber, p.partdescription, x.rejectedqty, x.freshqty, x.focqty,
        x.rejectedqty + x.freshqty + x.focqty as totalqty, price.rate as itemrate,
        (x.rejectedqty + x.freshqty + x.focqty) * price.rate as itemvalueclaim
    from claimexcel_rows x join dbo.pa_part p on upper(p.partnumber) = upper(x.partnumber)
    cross join lateral (select coalesce((select l.unitprice from dbo.invoice_dtl l join dbo.invoice_hdr h on h.invoice_id = l.invoice_id
                                         where l.partid = p.part_id and h.dealerid = usp_po_getclaimexcel.dealerid
                                         order by h.invoicedate desc nulls last, h.invoice_id desc limit 1), p.mrp, 0) as rate) price;
    return next lines;

    open unknown for
    select x.partnumber, 'Part not found' as msg from claimexcel_rows x
    where not exists (select 1 from dbo.pa_part p where upper(p.partnumber) = upper(x.partnumber));
    return next unknown;
end $$;
