-- Procedures that CollectionDB calls.

-- A dealer's invoices that still have an amount pending, with INVOICEAMOUNT = what is still pending:
-- the invoice amount less what the lines of its collections (all but rejected ones, status 4) received.
create function dbo.usp_collection_pendinginvoice(dealerid integer) returns setof dbo.invoice_hdr language sql stable as $$
    select h.invoice_id, h.dealerid, h.invoicenumber, h.invoicedate, h.particulars, h.pendingday, h.lrnumber, h.lrdate,
        h.invoicetype, h.billingaddress, h.shippingaddress, h.transportmode, h.vehichlenumber, h.transport,
        h.preparationdate, h.preparationtime, h.ewaybillnumber, h.created_date, h.created_by, h.modified_date, h.modified_by,
        coalesce(h.invoiceamount, 0) - coalesce((select sum(l.recivedamount) from dbo.collection_dtl l
            join dbo.collection_hdr c on c.collectionid = l.collectionid and coalesce(c.collectionstatus, 0) <> 4
            where l.invoiceid = h.invoice_id), 0),
        h.syncdate
    from dbo.invoice_hdr h
    where h.dealerid = usp_collection_pendinginvoice.dealerid
      and coalesce(h.invoiceamount, 0) > coalesce((select sum(l.recivedamount) from dbo.collection_dtl l
            join dbo.collection_hdr c on c.collectionid = l.collectionid and coalesce(c.collectionstatus, 0) <> 4
            where l.invoiceid = h.invoice_id), 0)
    order by h.invoicedate, h.invoice_id;
$$;

-- The lines a new collection of a dealer can hold: one per pending invoice, BILLAMOUNT the invoice
-- amount, AMOUNT and NETAMOUNT what is still pending.
create function dbo.usp_collection_pendinginvoicebydealerid(dealerid integer)
returns table (collectiondtlid integer, invoiceid integer, billno text, billdate timestamp, invoicedate timestamp,
               billamount numeric, amount numeric, netamount numeric, documenttype text)
language sql stable as $$
    select 0, p.invoice_id, p.invoicenumber, p.invoicedate, p.invoicedate, h.invoiceamount, p.invoiceamount, p.invoiceamount, p.invoicetype
    from dbo.usp_collection_pendinginvoice(dealerid) p join dbo.invoice_hdr h on h.invoice_id = p.invoice_id;
$$;

-- Saves a collection from its header row and lines. A new one (COLLECTIONID 0) gets the code
-- COL + its id in six digits and its dealer's plant; a line with COLLECTIONDTLID 0 is added against its
-- invoice (bill number, date and pending amount copied), the others get their received amount. The
-- action sets the status (SAVE 1, SUBMIT 2, APPROVE 3, REJECT 4; otherwise the row's own) and is logged.
create function dbo.usp_collection_insertupdate(collectionhdr jsonb, collectiondtl jsonb, actionname text, userid integer,
    out collectioncode text) language plpgsql as $$
declare
    h record;
    id integer;
    status integer;
begin
    select * into h from jsonb_to_recordset(collectionhdr) as t("COLLECTIONID" integer, "DEALERID" integer, "EMPID" integer,
        "PAYMENTMODEID" integer, "DEPOSITTYPEID" integer, "BANKNAME" text, "C_REFDOCNO" text, "C_REFDOCDATE" timestamp,
        "SLIPNO" text, "SLIPDATE" timestamp, "COLLECTIONDATE" timestamp, "COLLECTIONAMOUNT" numeric, "COLLECTIONSTATUS" integer,
        "REMARKS" text, "CREATEDBY" text, "APPROVALREMARK" text, "DOCUMENTNAME" text, "DOCUMENTPATH" text);
    status := case upper(actionname) when 'SAVE' then 1 when 'SUBMIT' then 2 when 'APPROVE' then 3 when 'REJECT' then 4
              else coalesce(h."COLLECTIONSTATUS", 1) end;
    if coalesce(h."COLLECTIONID", 0) = 0 then
        insert into dbo.collection_hdr (dealerid, empid, paymentmodeid, deposittypeid, bankname, c_refdocno, c_refdocdate,
            slipno, slipdate, collectiondate, collectionamount, collectionstatus, remarks, createdby, createddate,
            approvalremark, documentname, documentpath, plantid)
        values (h."DEALERID", h."EMPID", h."PAYMENTMODEID", h."DEPOSITTYPEID", h."BANKNAME", h."C_REFDOCNO", h."C_REFDOCDATE",
            h."SLIPNO", h."SLIPDATE", h."COLLECTIONDATE", h."COLLECTIONAMOUNT", status, h."REMARKS", coalesce(h."CREATEDBY", userid::text), now(),
            h."APPROVALREMARK", h."DOCUMENTNAME", h."DOCUMENTPATH", (select d.plant_id from dbo.adm_dealer d where d.dealer_id = h."DEALERID"))
        returning collection_hdr.collectionid into id;
        update dbo.collection_hdr set collectioncode = 'COL' || lpad(id::text, 6, '0') where collection_hdr.collectionid = id;
    else
        id := h."COLLECTIONID";
        update dbo.collection_hdr c set paymentmodeid = coalesce(h."PAYMENTMODEID", c.paymentmodeid),
            deposittypeid = coalesce(h."DEPOSITTYPEID", c.deposittypeid), bankname = coalesce(h."BANKNAME", c.bankname),
            c_refdocno = coalesce(h."C_REFDOCNO", c.c_refdocno), c_refdocdate = coalesce(h."C_REFDOCDATE", c.c_refdocdate),
            slipno = coalesce(h."SLIPNO", c.slipno), slipdate = coalesce(h."SLIPDATE", c.slipdate),
            collectiondate = coalesce(h."COLLECTIONDATE", c.collectiondate), collectionamount = coalesce(h."COLLECTIONAMOUNT", c.collectionamount),
            collectionstatus = status, remarks = coalesce(h."REMARKS", c.remarks), approvalremark = coalesce(h."APPROVALREMARK", c.approvalremark),
            documentname = coalesce(h."DOCUMENTNAME", c.documentname), documentpath = coalesce(h."DOCUMENTPATH", c.documentpath),
            modifiedby = userid::text, modifieddate = now()
        where c.collectionid = id;
    end if;

    update dbo.collection_dtl l set recivedamount = d."RECIVEDAMOUNT", isamountreceived = d."ISAMOUNTRECEIVER",
        modifiedby = coalesce(d."MODIFIEDBY", userid::text), modifieddate = now()
    from jsonb_to_recordset(coalesce(collectiondtl, '[]')) as d("COLLECTIONDTLID" integer, "ISAMOUNTRECEIVER" text, "RECIVEDAMOUNT" numeric, "MODIFIEDBY" text)
    where d."COLLECTIONDTLID" > 0 and l.collectiondtlid = d."COLLECTIONDTLID" and l.collectionid = id;

    insert into dbo.collection_dtl (collectionid, invoiceid, billno, billdate, invoicedate, documenttype, billamount, amount, netamount,
        recivedamount, isamountreceived, createdby, createddate)
    select id, p.invoice_id, p.invoicenumber, p.invoicedate, p.invoicedate, p.invoicetype, i.invoiceamount, p.invoiceamount, p.invoiceamount,
        d."RECIVEDAMOUNT", d."ISAMOUNTRECEIVER", coalesce(d."CREATEDBY", userid::text), now()
    from jsonb_to_recordset(coalesce(collectiondtl, '[]')) as d("COLLECTIONDTLID" integer, "INVOICEID" integer, "ISAMOUNTRECEIVER" text, "RECIVEDAMOUNT" numeric, "CREATEDBY" text)
    join dbo.invoice_hdr i on i.invoice_id = d."INVOICEID"
    left join dbo.usp_collection_pendinginvoice(i.dealerid) p on p.invoice_id = i.invoice_id
    where coalesce(d."COLLECTIONDTLID", 0) = 0 and p.invoice_id is not null;

    insert into dbo.collection_statuslog (collectionid, status, user_id, createdby, createddate, approvalremark)
    values (id, coalesce(actionname, status::text), userid, userid::text, now(), h."APPROVALREMARK");

    select c.collectioncode into collectioncode from dbo.collection_hdr c where c.collectionid = id;
end $$;

-- A collection's lines.
create function dbo.usp_collection_getcollectiondtlbycollectionid(collectionid integer) returns setof dbo.collection_dtl
language sql stable as $$
    select * from dbo.collection_dtl l where l.collectionid = usp_collection_getcollectiondtlbycollectionid.collectionid
    order by l.collectiondtlid;
$$;

-- A collection header with its dealer's name and its deposit type's name (the rows of the two next procedures).
create view dbo.collectiondb_collection as
    select c.*, d.dealername, t.deposittypename from dbo.collection_hdr c
    left join dbo.adm_dealer d on d.dealer_id = c.dealerid
    left join dbo.mst_deposittype t on t.deposittypeid = c.deposittypeid;

-- A collection's header for SAP, with its dealer's name and its deposit type's name.
create function dbo.usp_collection_getcollectionforsapbycollectionid(collectionid integer)
returns setof dbo.collectiondb_collection language sql stable as $$
    select * from dbo.collectiondb_collection c where c.collectionid = usp_collection_getcollectionforsapbycollectionid.collectionid;
$$;

-- The collections a user may see, of dealers that are the user's own, of the user's employee plant or in the
-- user's areas (cities), or made by the user, collected between the dates (either may be null), of a
-- category (SAVED, SUBMITTED, APPROVED, REJECTED; ALL, empty or null for all), the latest first.
create function dbo.usp_getcollectionlistbyuserid(userid integer, fromdate timestamp, todate timestamp, category text)
returns setof dbo.collectiondb_collection language sql stable as $$
    select c.* from dbo.collectiondb_collection c
    join dbo.adm_dealer d on d.dealer_id = c.dealerid
    join dbo.adm_user u on u.user_id = userid
    where (u.dealer_id = d.dealer_id or c.createdby = userid::text
           or d.plant_id = (select e.plant_id from dbo.cm_emp e where e.emp_id = u.emp_id)
           or exists (select 1 from dbo.adm_dealer_address a join dbo.adm_user_area ua on ua.city_id = a.city_id
                      where a.dealer_id = d.dealer_id and ua.user_id = u.user_id and coalesce(ua.isactive, 'Y') = 'Y'))
      and (fromdate is null or c.collectiondate >= fromdate::date)
      and (todate is null or c.collectiondate < todate::date + 1)
      and (coalesce(category, '') in ('', 'ALL')
           or c.collectionstatus = case upper(category) when 'SAVED' then 1 when 'SUBMITTED' then 2 when 'APPROVED' then 3 when 'REJECTED' then 4 end)
    order by c.collectiondate desc nulls last, c.collectionid desc;
$$;

-- Moves unsynced SAP parts from staging into the part master (new by SAP part number, else updated)
-- and marks them synced.
create function dbo.sync_part_dtl() returns void language sql as $$
    update dbo.pa_part p set partdescription = s.description, hsncode = s.hsncode, mrp = s.mrp, std_pack = s.standarpacking,
        materialtype = s.materialtype, movingavgprice = nullif(s.movingavgprice, '')::numeric, valuationclass = s.valuationclass::text,
        pricecontrolindicator = s.pricecontrolindicator, gstrate = nullif(s.gstrate, '')::numeric,
        isactive = case when s.deletionflag = 'X' then 'N' else 'Y' end, syncdate = s.syncdate, modifiedby = 'SAP', modifieddate = now()
    from dbo.sync_part_stg s where coalesce(s.issync, 'N') <> 'Y' and p.sap_partnumber = s.materialcode;
    insert into dbo.pa_part (partfamily_id, plant_id, partnumber, partdescription, sap_partnumber, isactive, createdby, createddate,
        mrp, std_pack, materialtype, hsncode, subcategoryid, syncdate, movingavgprice, valuationclass, pricecontrolindicator, gstrate, moq)
    select distinct on (s.materialcode)
        coalesce((select f.partfamily_id from dbo.cm_part_family f where s.partfamily in (f.partfamilycode, f.partfamilyname) limit 1), 0),
        (select pl.plant_id from dbo.cm_plant pl where pl.plantcode = s.plant limit 1),
        coalesce(nullif(s.oldmaterialno, ''), s.materialcode), s.description, s.materialcode,
        case when s.deletionflag = 'X' then 'N' else 'Y' end, 'SAP', now(), s.mrp, s.standarpacking, s.materialtype, s.hsncode,
        (select sc.subcategory_id from dbo.cm_sub_category sc where sc.subcategorycode = s.subcategorycode limit 1),
        s.syncdate, nullif(s.movingavgprice, '')::numeric, s.valuationclass::text, s.pricecontrolindicator, nullif(s.gstrate, '')::numeric, 0
    from dbo.sync_part_stg s
    where coalesce(s.issync, 'N') <> 'Y' and not exists (select 1 from dbo.pa_part p where p.sap_partnumber = s.materialcode)
    order by s.materialcode, s.id desc;
    update dbo.sync_part_stg set issync = 'Y' where coalesce(issync, 'N') <> 'Y';
$$;

-- Moves unsynced SAP customers from staging into the dealer master (dealer code = customer code without
-- its leading zeros; new, else updated) and marks them synced.
create function dbo.sync_dealer_master() returns void language sql as $$
    update dbo.adm_dealer d set dealername = s.companyname, gst_no = s.gstno, pan_no = s.pan, dealeremail_id = s.email,
        dealermobileno1 = s.mobileno, payterms = s.paymentterms, totalcreditlimit = nullif(s.customercreditlimit, '')::numeric,
        distributionchannel = s.distributionchannel, transportzone = s.transportzone,
        plant_id = coalesce((select pl.plant_id from dbo.cm_plant pl where pl.plantcode = s.plantcode limit 1), d.plant_id),
        isactive = case when s.deletionflag = 'X' then 'N' else 'Y' end, syncdate = s.syncdate, modifiedby = 'SAP', modifieddate = now()
    from dbo.sap_dealer_stg s where coalesce(s.issync, 'N') <> 'Y' and d.dealercode = ltrim(s.customercode, '0');
    insert into dbo.adm_dealer (dealercode, dealername, plant_id, gst_no, pan_no, dealeremail_id, dealermobileno1, payterms,
        totalcreditlimit, distributionchannel, transportzone, isactive, createddate, createdby, syncdate)
    select distinct on (ltrim(s.customercode, '0')) ltrim(s.customercode, '0'), s.companyname,
        (select pl.plant_id from dbo.cm_plant pl where pl.plantcode = s.plantcode limit 1), s.gstno, s.pan, s.email, s.mobileno,
        s.paymentterms, nullif(s.customercreditlimit, '')::numeric, s.distributionchannel, s.transportzone,
        case when s.deletionflag = 'X' then 'N' else 'Y' end, now(), 'SAP', s.syncdate
    from dbo.sap_dealer_stg s
    where coalesce(s.issync, 'N') <> 'Y' and not exists (select 1 from dbo.adm_dealer d where d.dealercode = ltrim(s.customercode, '0'))
    order by ltrim(s.customercode, '0'), s.id desc;
    update dbo.sap_dealer_stg set issync = 'Y' where coalesce(issync, 'N') <> 'Y';
$$;

-- Moves unsynced SAP invoice lines from staging into invoices of known dealers: a header per invoice
-- number not yet there, its amount the sum of its lines (value less discount plus insurance and taxes),
-- and its lines with the part found by SAP part number (an invoice sent again keeps the lines it holds); each order
-- line it bills gets its billed quantity, the sum of its invoice lines by order number and part; those staging rows are marked synced.
create function dbo.sync_invoice_dtl() returns void language sql as $$
    insert into dbo.invoice_hdr (dealerid, invoicenumber, invoicedate, particulars, pendingday, lrnumber, lrdate, invoicetype,
        billingaddress, shippingaddress, transportmode, vehichlenumber, transport, preparationdate, preparationtime, ewaybillnumber,
        invoiceamount, syncdate, created_date, created_by)
    select d.dealer_id, s.invoicenumber, max(nullif(s.invoicedate, ''))::timestamp, max(s.particulars), max(nullif(s.numberofdays, ''))::integer,
        max(s.lrnumber), max(nullif(s.lrdate, ''))::timestamp, coalesce(max(s.billingtype), max(s.type)), max(s.billadd), max(s.shipadd),
        max(s.transportmode), max(s.vehiclenumber), max(s.transport), max(nullif(s.preparationdate, ''))::timestamp,
        max(nullif(s.preparationtime, ''))::time, max(s.ewaybill),
        sum(coalesce(nullif(s.basicvalue, '')::numeric, 0) - coalesce(nullif(s.discount, '')::numeric, 0) + coalesce(nullif(s.insurance, '')::numeric, 0)
            + coalesce(nullif(s.igst, '')::numeric, 0) + coalesce(nullif(s.cgst, '')::numeric, 0) + coalesce(nullif(s.sgst, '')::numeric, 0)),
        max(s.sycdate), now(), 'SAP'
    from dbo.sync_invoice_stg s join dbo.adm_dealer d on d.dealercode = ltrim(s.customernumber, '0')
    where coalesce(s.issync, 'N') <> 'Y'
      and not exists (select 1 from dbo.invoice_hdr h where h.invoicenumber = s.invoicenumber and h.dealerid = d.dealer_id)
    group by d.dealer_id, s.invoicenumber;
    insert into dbo.invoice_dtl (invoice_id, sapponumber, ponumber, podate, partid, partnumber, partdesc, sappartnumber, hsncode,
        totalquantity, unitprice, basicvalue, discount, insurance, igst, cgst, sgst, created_date, created_by)
    select h.invoice_id, s.ponumber, s.webrefnumber, nullif(s.podate, '')::timestamp, p.part_id, coalesce(p.partnumber, s.materialnumber),
        s.materialdescription, s.materialnumber, s.hsncode, nullif(s.totalquantity, '')::numeric::integer, nullif(s.unitprice, '')::numeric,
        nullif(s.basicvalue, '')::numeric, nullif(s.discount, '')::numeric, nullif(s.insurance, '')::numeric,
        nullif(s.igst, '')::numeric, nullif(s.cgst, '')::numeric, nullif(s.sgst, '')::numeric, now(), 'SAP'
    from dbo.sync_invoice_stg s join dbo.adm_dealer d on d.dealercode = ltrim(s.customernumber, '0')
    join dbo.invoice_hdr h on h.invoicenumber = s.invoicenumber and h.dealerid = d.dealer_id
    left join lateral (select pp.part_id, pp.partnumber from dbo.pa_part pp where pp.sap_partnumber = s.materialnumber limit 1) p on true
    where coalesce(s.issync, 'N') <> 'Y' and not exists (select 1 from dbo.invoice_dtl l where l.invoice_id = h.invoice_id);
    update dbo.po_dtl l set billed_qty = (select coalesce(sum(i.totalquantity), 0) from dbo.invoice_dtl i where i.ponumber = o.po_no and i.partid = l.part_id)
    from dbo.po_hdr o where o.po_hdr_id = l.po_hdr_id
      and o.po_no in (select s.webrefnumber from dbo.sync_invoice_stg s where coalesce(s.issync, 'N') <> 'Y');
    update dbo.sync_invoice_stg s set issync = 'Y' from dbo.adm_dealer d
    where d.dealercode = ltrim(s.customernumber, '0') and coalesce(s.issync, 'N') <> 'Y';
$$;
