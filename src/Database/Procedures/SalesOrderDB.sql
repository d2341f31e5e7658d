-- Procedures that SalesOrderDB calls.

-- The active schemes, not refused (approval empty or 'A'), that give a party (a dealer: prospect type 1) a discount on
-- a part at a quantity today, the dealer named in the scheme or in one of its party groups, the part in it or in an
-- active line (no status counts) of one of its item groups;
-- each with the percent of its highest slab that the quantity reaches.
create function dbo.applicable_schemes(fromid integer, prospecttypeid integer, partid integer, qty numeric)
returns table (scheme_id integer, schemename text, discount numeric) language sql stable as $$
    select h.scheme_id, h.schemename,
           (select s.discount_rate_or_qty from dbo.scheme_slab_dtl s
            where s.scheme_id = h.scheme_id and s.min_qty <= qty order by s.min_qty desc limit 1)
    from dbo.scheme_hdr h
    where prospecttypeid = 1 and h.isactive = 'Y' and coalesce(h.approve_status, '') in ('', 'A')
      and h.from_date::date <= current_date and coalesce(h.to_date::date, current_date) >= current_date
      and (exists (select 1 from dbo.scheme_dealer_dtl d where d.scheme_id = h.scheme_id and d.dealerid = fromid)
           or exists (select 1 from dbo.scheme_partygroup_mapping g join dbo.party_group_dtl p on p.partygrphdr_id = g.partygroup_id
                      where g.scheme_id = h.scheme_id and p.party_id = fromid))
      and (exists (select 1 from dbo.scheme_item_dtl i where i.scheme_id = h.scheme_id and i.item_id = partid and coalesce(i.min_qty, 0) <= qty)
           or exists (select 1 from dbo.scheme_itemgroup_mapping g join dbo.item_group_dtl i on i.itemgrphdr_id = g.itemgroup_id
                      where g.scheme_id = h.scheme_id and i.part_id = partid and i.isactive is distinct from 'N'))
      and exists (select 1 from dbo.scheme_slab_dtl s where s.scheme_id = h.scheme_id and s.min_qty <= qty);
$$;

-- Prices the lines of an order (MRP of the part, best scheme discount in percent, rate, amounts)
-- and sums them into its header.
create function dbo.po_price(poid integer) returns void language sql as $$
    update dbo.po_dtl l set mrp = x.mrp, discount = x.disc, dlrdiscountper = x.disc,
           rate = round(x.mrp * (100 - x.disc) / 100, 2),
           totalamount = round(x.mrp * (100 - x.disc) / 100, 2) * l.part_qty,
           netitemvalue = round(x.mrp * (100 - x.disc) / 100, 2) * l.part_qty,
           schemediscount = round(x.mrp * l.part_qty * x.disc / 100, 2)
    from (select d.po_dtl_id, p.mrp,
                 coalesce((select max(a.discount) from dbo.applicable_schemes(h.from_id, h.prospect_type_id, d.part_id, d.part_qty) a), 0) disc
          from dbo.po_dtl d join dbo.po_hdr h on h.po_hdr_id = d.po_hdr_id join dbo.pa_part p on p.part_id = d.part_id
          where d.po_hdr_id = poid) x
    where l.po_dtl_id = x.po_dtl_id;
    update dbo.po_hdr h set total_item = s.n, total_qty = s.q, basic_amount = s.b, discount_value = s.d,
           scheme_discount = s.d, po_value = s.b - s.d, final_amount = s.b - s.d
    from (select count(*) n, coalesce(sum(part_qty), 0) q, coalesce(sum(mrp * part_qty), 0) b, coalesce(sum(schemediscount), 0) d
          from dbo.po_dtl where po_hdr_id = poid) s
    where h.po_hdr_id = poid;
$$;

-- Saves an order from its header row and lines: a new one (PO_HDR_ID 0) gets the next number of the year
-- (SO/yyyy/nnnnnn), an existing one its header changes; each line sets the quantity of its part. Then prices it.
create function dbo.usp_po_insert(pohdr jsonb, podtl jsonb, out po_no text, out ret_pohdrid integer) language plpgsql as $$
declare h record;
begin
    select * into h from jsonb_to_recordset(pohdr) as t("PO_HDR_ID" integer, "PO_TYPE_ID" integer, "PO_DATE" timestamp,
        "DEALER_ADDRESS_ID" integer, "PROSPECT_TYPE_ID" integer, "PO_STATUS" integer, "FROM_ID" integer, "TO_ID" integer,
        "CREATED_ID" integer, "REMARKS" text, "CREATED_DATE" timestamp, "CREATED_BY" text, "MODIFIED_BY" text);
    if coalesce(h."PO_HDR_ID", 0) = 0 then
        po_no := 'SO/' || to_char(now(), 'YYYY') || '/' || lpad((select count(*) + 1 from dbo.po_hdr p
                 where p.po_no like 'SO/' || to_char(now(), 'YYYY') || '/%')::text, 6, '0');
        insert into dbo.po_hdr (po_type_id, po_no, po_date, base_po_no, po_status, prospect_type_id, remarks, created_date,
                                created_by, dealer_address_id, from_id, to_id, created_id, plantid)
        values (h."PO_TYPE_ID", po_no, coalesce(nullif(h."PO_DATE", '1753-01-01'), now()), po_no, h."PO_STATUS",
                h."PROSPECT_TYPE_ID", h."REMARKS", coalesce(h."CREATED_DATE", now()), h."CREATED_BY", h."DEALER_ADDRESS_ID",
                h."FROM_ID", h."TO_ID", h."CREATED_ID",
                (select d.plant_id from dbo.adm_dealer d where d.dealer_id = h."FROM_ID" and h."PROSPECT_TYPE_ID" = 1))
        returning po_hdr_id into ret_pohdrid;
    else
        ret_pohdrid := h."PO_HDR_ID";
        update dbo.po_hdr p set po_status = h."PO_STATUS", remarks = h."REMARKS", dealer_address_id = h."DEALER_ADDRESS_ID",
               to_id = h."TO_ID", modified_date = now(), modified_by = h."MODIFIED_BY"
        where p.po_hdr_id = ret_pohdrid returning p.po_no into po_no;
    end if;
    update dbo.po_dtl l set part_qty = t."PART_QTY", remarks = t."REMARKS"
    from jsonb_to_recordset(podtl) as t("PART_ID" integer, "PART_QTY" integer, "REMARKS" text)
    where l.po_hdr_id = ret_pohdrid and l.part_id = t."PART_ID";
    insert into dbo.po_dtl (po_hdr_id, sr_no, part_id, part_qty, remarks, displayorder)
    select ret_pohdrid, t."DISPLAYORDER"::text, t."PART_ID", t."PART_QTY", t."REMARKS", t."DISPLAYORDER"
    from jsonb_to_recordset(podtl) as t("PART_ID" integer, "PART_QTY" integer, "REMARKS" text, "DISPLAYORDER" integer)
    where not exists (select 1 from dbo.po_dtl l where l.po_hdr_id = ret_pohdrid and l.part_id = t."PART_ID");
    perform dbo.po_price(ret_pohdrid);
end $$;

-- Deletes the line of a part from an order, with its schedules, and sums the order again.
create function dbo.usp_podtl_delete(pohdrid integer, partid integer, out msg text) language plpgsql as $$
begin
    delete from dbo.po_schedule_dtl s where s.po_hdr_id = pohdrid and s.part_id = partid;
    delete from dbo.po_dtl l where l.po_hdr_id = pohdrid and l.part_id = partid;
    msg := case when found then 'Deleted' else 'Not found' end;
    perform dbo.po_price(pohdrid);
end $$;

-- Deletes every line of an order, with their schedules.
create function dbo.usp_delete_alldtlbypoid(poid integer) returns void language sql as $$
    delete from dbo.po_schedule_dtl where po_hdr_id = poid;
    delete from dbo.po_dtl where po_hdr_id = poid;
    select dbo.po_price(poid);
$$;

-- The orders a user made, newest first.
create function dbo.usp_po_getallsalesorderbyuserid(userid integer)
returns setof dbo.po_hdr language sql stable as $$
    select * from dbo.po_hdr where created_id = userid order by po_hdr_id desc;
$$;

-- Orders placed (past the draft status 1) that SAP has not taken yet.
create function dbo.usp_po_getallpendingorder()
returns setof dbo.po_hdr language sql stable as $$
    select * from dbo.po_hdr where po_status > 1 and coalesce(sap_status, 0) = 0 order by po_hdr_id;
$$;

-- Orders of parties (dealers or prospects) that have an address in a city of the user's areas.
create function dbo.usp_getpobyuserarea(userid integer)
returns setof dbo.po_hdr language sql stable as $$
    select h.* from dbo.po_hdr h
    where exists (select 1 from dbo.adm_user_area ua
                  where ua.user_id = userid and coalesce(ua.isactive, 'Y') = 'Y'
                    and ua.city_id in (select a.city_id from dbo.adm_dealer_address a where h.prospect_type_id = 1 and a.dealer_id = h.from_id
                                       union all
                                       select a.city_id from dbo.prospect_address a where h.prospect_type_id <> 1 and a.prospect_id = h.from_id))
    order by h.po_hdr_id desc;
$$;

-- Orders of the dealers whose ids are given comma separated.
create function dbo.usp_getpobydealerid(dealerids text)
returns setof dbo.po_hdr language sql stable as $$
    select * from dbo.po_hdr
    where prospect_type_id = 1 and from_id::text = any (string_to_array(replace(dealerids, ' ', ''), ','))
    order by po_hdr_id desc;
$$;

-- Placed orders of a party with a quantity of the part not billed yet.
create function dbo.usp_getordersofpendingqty(fromid integer, prospecttypeid integer, partid integer)
returns setof dbo.po_hdr language sql stable as $$
    select h.* from dbo.po_hdr h
    where h.from_id = fromid and h.prospect_type_id = prospecttypeid and h.po_status > 1
      and exists (select 1 from dbo.po_dtl l where l.po_hdr_id = h.po_hdr_id and l.part_id = partid
                  and l.part_qty > coalesce(l.billed_qty, 0))
    order by h.po_date, h.po_hdr_id;
$$;

-- The lines of an order with their prices.
create function dbo.usp_po_getpodtlbyhdrid(poid integer)
returns table (po_dtl_id integer, part_id integer, part_qty numeric, remarks text, mrp numeric, discount numeric, rate numeric)
language sql stable as $$
    select po_dtl_id, part_id, part_qty, remarks, mrp, discount, rate from dbo.po_dtl where po_hdr_id = poid order by displayorder, po_dtl_id;
$$;

-- A dealer's credit (limit, used by SAP plus by placed orders not in SAP yet, balance) and this year's target
-- (monthly targets added up, placed orders' value of the year, balance).
create function dbo.usp_getcreditdetailbydealerid(dealerid integer)
returns table (dealer_id integer, totalcreditlimit numeric, utilizecreditlimit numeric, balancecreditlimit numeric,
               totaltarget numeric, utilizetarget numeric, balancetarget numeric)
language sql stable as $$
    select d.dealer_id, c.lim, c.used, c.lim - c.used, t.tgt, t.done, t.tgt - t.done
    from dbo.adm_dealer d,
         lateral (select coalesce(d.totalcreditlimit, 0) lim, coalesce(d.utilizecreditlimit, 0) + coalesce(sum(h.final_amount), 0) used
                  from dbo.po_hdr h where h.prospect_type_id = 1 and h.from_id = d.dealer_id and h.po_status > 1
                    and coalesce(h.sap_status, 0) = 0) c,
         lateral (select coalesce((select sum(monthlytarget) from dbo.adm_dealer_target x
                                   where x.dealerid = d.dealer_id and x.year = extract(year from now())), 0) tgt,
                         coalesce(sum(h.final_amount), 0) done
                  from dbo.po_hdr h where h.prospect_type_id = 1 and h.from_id = d.dealer_id and h.po_status > 1
                    and extract(year from h.po_date) = extract(year from now())) t
    where d.dealer_id = dealerid;
$$;

-- The schemes that give each line a discount: the lines of order POID, else those in PODTL written
-- "partid:qty,partid:qty", of the dealer DEALERID (or the order's party). With ISINTERNALCALL 'Y' the order
-- keeps them in PO_APPLIEDSCHEME.
create function dbo.usp_po_getschemediscount(dealerid text, podtl text, potbdtl jsonb, datafor text, isinternalcall text, poid integer)
returns table (scheme_id integer, schemename text, part_id integer, part_qty numeric, mrp numeric, discountper numeric, discountamt numeric)
language plpgsql as $$
#variable_conflict use_column
begin
    return query
    with lines as (
        select l.part_id, l.part_qty, h.from_id, h.prospect_type_id from dbo.po_dtl l join dbo.po_hdr h on h.po_hdr_id = l.po_hdr_id
        where poid > 0 and l.po_hdr_id = poid
        union all
        select split_part(x, ':', 1)::integer, split_part(x, ':', 2)::numeric, nullif(dealerid, '')::integer, 1
        from unnest(string_to_array(replace(podtl, ' ', ''), ',')) x where coalesce(poid, 0) = 0 and x <> '')
    select a.scheme_id, a.schemename, l.part_id, l.part_qty, p.mrp, a.discount, round(p.mrp * l.part_qty * a.discount / 100, 2)
    from lines l join dbo.pa_part p on p.part_id = l.part_id
    cross join lateral dbo.applicable_schemes(l.from_id, l.prospect_type_id, l.part_id, l.part_qty) a
    order by l.part_id, a.scheme_id;
    if isinternalcall = 'Y' and poid > 0 then
        delete from dbo.po_appliedscheme s where s.poid = usp_po_getschemediscount.poid;
        insert into dbo.po_appliedscheme (poid, schemeid, dscountperamt, createdby, createddate, partid, discountamt)
        select usp_po_getschemediscount.poid, a.scheme_id, a.discount, 'SYSTEM', now(), l.part_id,
               round(l.mrp * l.part_qty * a.discount / 100, 2)
        from dbo.po_dtl l join dbo.po_hdr h on h.po_hdr_id = l.po_hdr_id
        cross join lateral dbo.applicable_schemes(h.from_id, h.prospect_type_id, l.part_id, l.part_qty) a
        where l.po_hdr_id = usp_po_getschemediscount.poid;
    end if;
end $$;

-- The schemes that give the party a discount on the part at the quantity.
create function dbo.usp_getschmenamebypartid(poid integer, fromid integer, prospecttypeid integer, partid integer, partqty real, datafor text)
returns setof dbo.scheme_hdr language sql stable as $$
    select h.* from dbo.scheme_hdr h
    where h.scheme_id in (select a.scheme_id from dbo.applicable_schemes(fromid, prospecttypeid, partid, partqty::numeric) a)
    order by h.scheme_id;
$$;

-- Prices an uploaded table of part numbers ("PARTNUMBER", "PART_QTY") for a party: table 1 the known parts with
-- MRP, discount percent, rate and amount, table 2 the part numbers that no active part has.
create function dbo.usp_po_getdiscountrateexcel(dealerid integer, dealeraddid integer, prospecttypeid integer, discountrateexcel jsonb,
                                                datafor text, poid integer, usercode text)
returns setof refcursor language plpgsql as $$
declare priced refcursor := 'priced'; unknown refcursor := 'unknown';
begin
    open priced for
        select p.part_id, p.partnumber, p.partdescription, t."PART_QTY" part_qty, p.mrp, x.disc discount,
               round(p.mrp * (100 - x.disc) / 100, 2) rate, round(p.mrp * (100 - x.disc) / 100, 2) * t."PART_QTY" totalamount
        from rows from (jsonb_to_recordset(discountrateexcel) as ("PARTNUMBER" text, "PART_QTY" numeric)) with ordinality as t("PARTNUMBER", "PART_QTY", n)
        join dbo.pa_part p on p.isactive = 'Y' and (p.partnumber = trim(t."PARTNUMBER") or p.sap_partnumber = trim(t."PARTNUMBER")),
        lateral (select coalesce(max(a.discount), 0) disc from dbo.applicable_schemes(dealerid, prospecttypeid, p.part_id, t."PART_QTY") a) x
        order by t.n;
    return next priced;
    open unknown for
        select t."PARTNUMBER" partnumber from jsonb_to_recordset(discountrateexcel) as t("PARTNUMBER" text)
        where not exists (select 1 from dbo.pa_part p where p.isactive = 'Y'
                          and (p.partnumber = trim(t."PARTNUMBER") or p.sap_partnumber = trim(t."PARTNUMBER")));
    return next unknown;
end $$;

-- The active parts of a plant.
create function dbo.usp_getdpartsbyplantid(plantid integer)
returns setof dbo.pa_part language sql stable as $$
    select * from dbo.pa_part p where p.plant_id = plantid and p.isactive = 'Y' order by p.partnumber;
$$;

-- The active prospects of a type that have an address in a city of the user's areas.
create function dbo.usp_getprospectbyuserarea(userid integer, prospecttypeid integer)
returns setof dbo.prospect_hdr language sql stable as $$
    select p.* from dbo.prospect_hdr p
    where p.prospecttype_id = prospecttypeid and coalesce(p.isactive, 'Y') = 'Y'
      and exists (select 1 from dbo.prospect_address a join dbo.adm_user_area ua on ua.city_id = a.city_id
                  where a.prospect_id = p.prospect_id and ua.user_id = userid and coalesce(ua.isactive, 'Y') = 'Y')
    order by p.prospectname;
$$;

-- Saves the delivery schedule of an order's line ("PO_SCHEDULE_ID", "SCHEDULEDATE", "ITEMQTY"): rows with an id
-- change, the others are added after the line's last one, with the line's MRP, discount percent and rate.
create function dbo.usp_poschedule_insert(poscheduledtl jsonb, partid integer, pohdrid integer, mrp numeric, discount numeric)
returns void language sql as $$
    update dbo.po_schedule_dtl s set scheduledate = t."SCHEDULEDATE", itemqty = t."ITEMQTY", mrp = usp_poschedule_insert.mrp,
           discount = usp_poschedule_insert.discount, dlrdiscountper = usp_poschedule_insert.discount,
           rate = round(usp_poschedule_insert.mrp * (100 - usp_poschedule_insert.discount) / 100, 2), modified_date = now()
    from jsonb_to_recordset(poscheduledtl) as t("PO_SCHEDULE_ID" integer, "SCHEDULEDATE" timestamp, "ITEMQTY" integer)
    where s.po_schedule_id = t."PO_SCHEDULE_ID";
    insert into dbo.po_schedule_dtl (po_dtl_id, part_id, scheduledate, itemqty, displayorder, created_date, mrp, discount, po_hdr_id, rate, dlrdiscountper)
    select (select l.po_dtl_id from dbo.po_dtl l where l.po_hdr_id = pohdrid and l.part_id = partid limit 1), partid,
           t."SCHEDULEDATE", t."ITEMQTY",
           row_number() over (order by n) + (select coalesce(max(s.displayorder), 0) from dbo.po_schedule_dtl s where s.po_hdr_id = pohdrid and s.part_id = partid),
           now(), mrp, discount, pohdrid, round(mrp * (100 - discount) / 100, 2), discount
    from rows from (jsonb_to_recordset(poscheduledtl) as ("PO_SCHEDULE_ID" integer, "SCHEDULEDATE" timestamp, "ITEMQTY" integer)) with ordinality as t("PO_SCHEDULE_ID", "SCHEDULEDATE", "ITEMQTY", n)
    where coalesce(t."PO_SCHEDULE_ID", 0) = 0;
$$;

-- Checks a schedule date against its order: empty when it is on or after the order date.
create function dbo.usp_checkscheduledate(poid integer, scheduledate timestamp, out msg text) language sql stable as $$
    select coalesce((select case when scheduledate::date < h.po_date::date
                                 then 'Schedule date can not be before order date ' || to_char(h.po_date, 'DD-MM-YYYY') else '' end
                     from dbo.po_hdr h where h.po_hdr_id = poid), 'Order not found');
$$;

-- Deletes one schedule row.
create function dbo.usp_delete_scheduledtlbyid(id integer) returns void language sql as $$
    delete from dbo.po_schedule_dtl where po_schedule_id = id;
$$;

-- Deletes the whole schedule of a part in an order.
create function dbo.usp_delete_allscheduledtlbyid(partid integer, poid integer) returns void language sql as $$
    delete from dbo.po_schedule_dtl where part_id = partid and po_hdr_id = poid;
$$;

-- An order's lines as SAP takes them: order number and date, customer (dealer) and plant codes, SAP part number,
-- quantity and prices.
create function dbo.usp_getpodetailsbyponumber(ponumber text)
returns table (po_no text, po_date timestamp, customercode text, plantcode text, sr_no text, sap_partnumber text,
               part_qty numeric, mrp numeric, discount numeric, rate numeric, remarks text)
language sql stable as $$
    select h.po_no, h.po_date::timestamp, d.dealercode, pl.plantcode, l.sr_no, p.sap_partnumber, l.part_qty, l.mrp, l.discount, l.rate, l.remarks
    from dbo.po_hdr h join dbo.po_dtl l on l.po_hdr_id = h.po_hdr_id join dbo.pa_part p on p.part_id = l.part_id
    left join dbo.adm_dealer d on h.prospect_type_id = 1 and d.dealer_id = h.from_id
    left join dbo.cm_plant pl on pl.plant_id = coalesce(h.plantid, d.plant_id)
    where h.po_no = ponumber order by l.displayorder, l.po_dtl_id;
$$;

-- Parts with quantities priced for a dealer, as one table for a download to SAP.
create function dbo.usp_sap_part_download(dealerid integer, podtl jsonb)
returns setof refcursor language plpgsql as $$
declare parts refcursor := 'parts';
begin
    open parts for
        select p.sap_partnumber, p.partdescription, t."PART_QTY" part_qty, p.mrp, x.disc discount,
               round(p.mrp * (100 - x.disc) / 100, 2) rate, round(p.mrp * (100 - x.disc) / 100, 2) * t."PART_QTY" amount, t."REMARKS" remarks
        from rows from (jsonb_to_recordset(podtl) as ("PART_ID" integer, "PART_QTY" integer, "REMARKS" text)) with ordinality as t("PART_ID", "PART_QTY", "REMARKS", n)
        join dbo.pa_part p on p.part_id = t."PART_ID",
        lateral (select coalesce(max(a.discount), 0) disc from dbo.applicable_schemes(dealerid, 1, p.part_id, t."PART_QTY") a) x
        order by t.n;
    return next parts;
end $$;

-- Takes the dealer's SAP rows not synced yet (ISSYNC 'N') into the dealer master and marks them synced.
create function dbo.sync_dealer_masterbyweb(custcode text) returns void language sql as $$
    update dbo.adm_dealer d set dealername = coalesce(s.companyname, d.dealername), gst_no = coalesce(s.gstno, d.gst_no),
           pan_no = coalesce(s.pan, d.pan_no), dealeremail_id = coalesce(s.email, d.dealeremail_id),
           dealermobileno1 = coalesce(s.mobileno, d.dealermobileno1), distributionchannel = coalesce(s.distributionchannel, d.distributionchannel),
           transportzone = coalesce(s.transportzone, d.transportzone),
           totalcreditlimit = coalesce(nullif(s.customercreditlimit, '')::numeric, d.totalcreditlimit), syncdate = now()
    from (select * from dbo.sap_dealer_stg where customercode = custcode and issync = 'N' order by id desc limit 1) s
    where '0000' || d.dealercode = custcode;
    update dbo.sap_dealer_stg set issync = 'Y', syncdate = now() where customercode = custcode and issync = 'N';
$$;
