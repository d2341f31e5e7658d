-- Procedures that ReportMasterDB calls: complaint and order reports.

-- Whether a report row (of a plant, a city and a dealer) is the user's to see: of the user's plant (dbo.emp_userplant;
-- any plant for a user without one), of the user's own dealer for a dealer's login, and in a city that AREATYPEID and
-- AREAID select (dbo.usp_getgeographybyareafiter; no AREAID, '' or '0' for every city). In plpgsql, as UserAreaDB.sql
-- loads after this file.
create function dbo.rpt_co_inscope(userid integer, areatypeid text, areaid text, plantid integer, cityid integer, dealerid integer)
returns boolean language plpgsql stable as $$
begin
    return (dbo.emp_userplant($1) is null or dbo.emp_userplant($1) = $4)
       and coalesce((select u.dealer_id from dbo.adm_user u where u.user_id = $1), $6) is not distinct from $6
       and (coalesce($3, '') in ('', '0')
            or $5 in (select g.city_id from dbo.usp_getgeographybyareafiter(nullif($2, '')::integer, 'REPORT', $3, $1) g));
end $$;

-- Complaints raised between the dates (either may be null) in the user's scope (dbo.rpt_co_inscope), of the case types
-- in CASETYPEID (comma separated; empty or '0' for all), with what the complaint reports show: customer, place, zone,
-- case type, status name, claimed value, the date of the last decision and the days taken (so far, while pending), and
-- HITORMISS: HIT when approved within the case type's approval days (NORMDAYS, copied from it when raised), MISS when
-- approved later or still pending past them; null while pending within them and for a rejected complaint.
create function dbo.rpt_co_complaints(userid integer, fromdate timestamp, todate timestamp, areatypeid text default null,
    areaid text default null, casetypeids text default null)
returns table (complaintid integer, complaintcode text, complaintdate timestamp, prospecttype_id integer, dealerid integer,
    prospectid integer, customername text, cityid integer, cityname text, statename text, zonename text, plantid integer,
    ctypeid integer, ctypename text, casetypeid integer, casetypename text, complaintstatus integer, statusname text,
    approvedlevel integer, approvaldays integer, closeddate timestamp, daystaken integer, hitormiss text, claimvalue numeric,
    approvevalue numeric, complaintremark text, creditnotenumber text)
language sql stable as $$
    select c.complaintid, c.complaintcode, c.complaintdate, c.prospecttype_id, c.dealerid, c.prospectid,
           coalesce(d.dealername, p.prospectname), c.cityid, ci.cityname, s.statename, z.zonename, c.plantid, c.ctypeid,
           cp.ctypename, c.casetypeid, ct.casetypename, c.complaintstatus,
           case c.complaintstatus when 1 then 'Pending' when 2 then 'Approved' when 3 then 'Rejected' end,
           c.approvedlevel, x.days, a.closed, coalesce(a.closed, localtimestamp)::date - c.complaintdate::date,
           case when c.complaintstatus = 2 and a.closed::date - c.complaintdate::date <= x.days then 'HIT'
                when c.complaintstatus = 2 or (c.complaintstatus = 1 and current_date - c.complaintdate::date > x.days) then 'MISS' end,
           (select sum(l.claim_value) from dbo.complaint_dtl l where l.complaintid = c.complaintid),
           c.approvevalue, c.complaintremark, c.creditnotenumber
    from dbo.complaint_hdr c
    left join dbo.cm_casetype ct on ct.casetypeid = c.casetypeid
    left join dbo.cm_complainttype cp on cp.ctypeid = c.ctypeid
    left join dbo.adm_dealer d on d.dealer_id = c.dealerid and c.prospecttype_id = 1
    left join dbo.prospect_hdr p on p.prospect_id = c.prospectid
    left join dbo.cm_city ci on ci.city_id = c.cityid
    left join dbo.cm_district di on di.district_id = ci.district_id
    left join dbo.cm_state s on s.state_id = di.state_id
    left join lateral (select zn.zonename from dbo.cm_zone_state zs join dbo.cm_zone zn on zn.zone_id = zs.zone_id
                       where zs.state_id = s.state_id order by zn.zone_id limit 1) z on true
    cross join lateral (select coalesce(c.normdays, ct.approvaldays, 0) as days) x
    left join lateral (select max(ap.approveddate) as closed from dbo.complaint_approval ap
                       where ap.complaintid = c.complaintid and c.complaintstatus <> 1) a on true
    where c.complaintdate::date between coalesce($2, c.complaintdate)::date and coalesce($3, c.complaintdate)::date
      and (coalesce($6, '') in ('', '0') or c.casetypeid::text = any (string_to_array(replace($6, ' ', ''), ',')))
      and dbo.rpt_co_inscope($1, $4, $5, c.plantid, c.cityid, c.dealerid);
$$;

-- Hit and miss by case type: its approval days, its complaints, how many were hits, misses, and still pending within them.
create function dbo.usp_dashboard_missandhitsummary(fromdate timestamp default null, todate timestamp default null,
    userid integer default null, areatypeid text default null, areaid text default null, casetypeid text default null)
returns setof refcursor language plpgsql as $$
declare r refcursor;
begin
    open r for select c.casetypeid, c.casetypename, c.approvaldays, count(*)::integer as total,
                      count(*) filter (where c.hitormiss = 'HIT')::integer as hit, count(*) filter (where c.hitormiss = 'MISS')::integer as miss,
                      count(*) filter (where c.hitormiss is null and c.complaintstatus = 1)::integer as pending
               from dbo.rpt_co_complaints(userid, fromdate, todate, areatypeid, areaid, casetypeid) c
               group by 1, 2, 3 order by 2, 1;
    return next r;
end $$;

-- The complaints that were a hit or a miss, one row each, oldest first.
create function dbo.usp_dashboard_missandhitdetail(fromdate timestamp default null, todate timestamp default null,
    userid integer default null, areatypeid text default null, areaid text default null, casetypeid text default null)
returns setof refcursor language plpgsql as $$
declare r refcursor;
begin
    open r for select c.complaintid, c.complaintcode, c.complaintdate, c.customername, c.cityname, c.zonename, c.casetypename,
                      c.approvaldays, c.statusname, c.closeddate, c.daystaken, c.hitormiss
               from dbo.rpt_co_complaints(userid, fromdate, todate, areatypeid, areaid, casetypeid) c
               where c.hitormiss is not null order by c.complaintdate, c.complaintid;
    return next r;
end $$;

-- Complaints by case type and status: how many, pending, approved and rejected, with their claimed and approved values.
create function dbo.usp_dashboard_complaintstatuscasetype(fromdate timestamp default null, todate timestamp default null,
    userid integer default null, areatypeid text default null, areaid text default null, casetypeid text default null)
returns setof refcursor language plpgsql as $$
declare r refcursor;
begin
    open r for select c.ctypename, c.casetypeid, c.casetypename, count(*)::integer as total,
                      count(*) filter (where c.complaintstatus = 1)::integer as pending, count(*) filter (where c.complaintstatus = 2)::integer as approved,
                      count(*) filter (where c.complaintstatus = 3)::integer as rejected,
                      coalesce(sum(c.claimvalue), 0) as claimvalue, coalesce(sum(c.approvevalue), 0) as approvevalue
               from dbo.rpt_co_complaints(userid, fromdate, todate, areatypeid, areaid, casetypeid) c
               group by 1, 2, 3 order by 1, 3, 2;
    return next r;
end $$;

-- Complaints by status overall: one row for each status (1 Pending, 2 Approved, 3 Rejected), with how many and their values.
create function dbo.usp_dashboard_complaintstatusoverall(fromdate timestamp default null, todate timestamp default null,
    userid integer default null, areatypeid text default null, areaid text default null, casetypeid text default null)
returns setof refcursor language plpgsql as $$
declare r refcursor;
begin
    open r for select st.id as complaintstatus, st.name as statusname, count(c.complaintid)::integer as total,
                      coalesce(sum(c.claimvalue), 0) as claimvalue, coalesce(sum(c.approvevalue), 0) as approvevalue
               from (values (1, 'Pending'), (2, 'Approved'), (3, 'Rejected')) st(id, name)
               left join dbo.rpt_co_complaints(userid, fromdate, todate, areatypeid, areaid, casetypeid) c on c.complaintstatus = st.id
               group by 1, 2 order by 1;
    return next r;
end $$;

-- Complaints by zone (of the complaint's city) and case type: how many, pending, approved and rejected.
create function dbo.usp_dashboard_complaintcasezone(fromdate timestamp default null, todate timestamp default null,
    userid integer default null, areatypeid text default null, areaid text default null, casetypeid text default null)
returns setof refcursor language plpgsql as $$
declare r refcursor;
begin
    open r for select c.zonename, c.casetypeid, c.casetypename, count(*)::integer as total,
                      count(*) filter (where c.complaintstatus = 1)::integer as pending, count(*) filter (where c.complaintstatus = 2)::integer as approved,
                      count(*) filter (where c.complaintstatus = 3)::integer as rejected
               from dbo.rpt_co_complaints(userid, fromdate, todate, areatypeid, areaid, casetypeid) c
               group by 1, 2, 3 order by 1, 3, 2;
    return next r;
end $$;

-- The common complaint report: of the complaints the user sees (dbo.usp_complaint_getcomplaintviewbyuserid) raised between
-- the dates, of a customer type (USERTYPEID: 1 dealer, else a prospect type) and customer, complaint type and final status
-- (1/2/3 or Pending/Approved/Rejected; empty, 0 or ALL for all), and with ACTIONNAME the user's own step on them (PENDING
-- waiting for the user now, APPROVED or REJECTED done by the user; empty or ALL for all), REPORTNUMBER 2 gives their
-- lines, 3 their approval steps, any other one row a complaint; newest first.
create function dbo.usp_rpt_commonreportview(reportnumber text default null, fromdate timestamp default null,
    todate timestamp default null, usertypeid integer default null, customerid integer default null, userid integer default null,
    finalstatus text default null, actionname text default null, complainttypeid integer default null)
returns setof refcursor language plpgsql as $$
declare
    r refcursor;
    ids integer[] := array(
        select c.complaintid from dbo.rpt_co_complaints(null, fromdate, todate) c
        join dbo.usp_complaint_getcomplaintviewbyuserid(userid) v on v.complaintid = c.complaintid
        where (usertypeid is null or c.prospecttype_id = usertypeid)
          and (coalesce(customerid, 0) = 0 or customerid = case when c.prospecttype_id = 1 then c.dealerid else c.prospectid end)
          and (coalesce(complainttypeid, 0) = 0 or c.ctypeid = complainttypeid)
          and (upper(coalesce(nullif(finalstatus, ''), 'ALL')) in ('ALL', '0', c.complaintstatus::text, upper(c.statusname)))
          and (upper(coalesce(nullif(actionname, ''), 'ALL')) = 'ALL' or exists (
               select 1 from dbo.complaint_approval a join dbo.adm_user u on u.user_id = userid and u.emp_id in (a.approvalid, a.followupid)
               where a.complaintid = c.complaintid
                 and case when actionname ilike 'PENDING%' then a.approvalstatus = 0 and c.complaintstatus = 1
                                                            and a.approvallevel = coalesce(c.approvedlevel, 0) + 1
                          when actionname ilike 'APPROV%' then a.approvalstatus = 1
                          when actionname ilike 'REJECT%' then a.approvalstatus = 2 end)));
begin
    if reportnumber = '2' then
        open r for select h.complaintcode, h.complaintdate, l.cdtlid, l.partid, pt.partnumber, pt.partdescription, l.rating,
                          l.qualityrating, l.inv_qty, l.inv_rate, l.claim_qty, l.claim_value, l.remarks
                   from dbo.complaint_dtl l join dbo.complaint_hdr h on h.complaintid = l.complaintid
                   left join dbo.pa_part pt on pt.part_id = l.partid
                   where l.complaintid = any (ids) order by h.complaintdate desc, h.complaintid desc, l.cdtlid;
    elsif reportnumber = '3' then
        open r for select h.complaintcode, a.* from dbo.complaint_hdr h, dbo.usp_comaplint_approvalhistory(h.complaintid) a
                   where h.complaintid = any (ids) order by h.complaintdate desc, h.complaintid desc, a.approvallevel;
    else
        open r for select c.* from dbo.rpt_co_complaints(null, null, null) c
                   where c.complaintid = any (ids) order by c.complaintdate desc, c.complaintid desc;
    end if;
    return next r;
end $$;

-- The complaints of the app's complaint list: the common complaint report's complaint rows (dbo.usp_rpt_commonreportview)
-- of any customer.
create function dbo.usp_complaint_getcomplaintviewbyuserid_api(fromdate timestamp default null, todate timestamp default null,
    usertypeid integer default null, userid integer default null, action text default null, finalstatus text default null,
    complainttypeid integer default null)
returns setof refcursor language sql as $$
    select * from dbo.usp_rpt_commonreportview('1', $1, $2, $3, null, $4, $6, $5, $7);
$$;

-- One complaint as printed, when in the user's scope (dbo.rpt_co_inscope): its header row, its lines with their parts and
-- first images, and its approval steps.
create function dbo.usp_crm_complaintrpt(userid integer default null, complaintid integer default null)
returns setof refcursor language plpgsql as $$
declare
    hdr refcursor;
    lines refcursor;
    steps refcursor;
    id integer := (select c.complaintid from dbo.rpt_co_complaints(userid, null, null) c where c.complaintid = usp_crm_complaintrpt.complaintid);
begin
    open hdr for select c.* from dbo.rpt_co_complaints(null, null, null) c where c.complaintid = id;
    return next hdr;
    open lines for select l.cdtlid, l.partid, pt.partnumber, pt.partdescription, l.rating, l.qualityrating, l.inv_qty, l.inv_rate,
                          l.claim_qty, l.claim_value, l.remarks, l.imagename, l.imagepath
                   from dbo.usp_getcomplaintbycomplaintid(id) l left join dbo.pa_part pt on pt.part_id = l.partid order by l.cdtlid;
    return next lines;
    open steps for select * from dbo.usp_comaplint_approvalhistory(id);
    return next steps;
end $$;

-- Placed orders' lines (status above 1) in the user's scope (dbo.rpt_co_inscope, by the order's plant, address city and
-- dealer), ordered between the dates, of an order number and an order id when given; each with the quantity that invoices
-- dispatched against it (invoice lines that carry the order's number, for its part) and what is still pending.
create function dbo.rpt_co_orderlines(userid integer, fromdate timestamp, todate timestamp, areatypeid text, areaid text,
    ponumber text, poid integer)
returns table (po_hdr_id integer, po_no text, po_date timestamp, po_status integer, sap_status integer, sap_order_no text,
    customercode text, customername text, cityname text, part_id integer, partnumber text, partdescription text,
    part_qty numeric, rate numeric, amount numeric, dispatchedqty numeric, pendingqty numeric, pendingvalue numeric)
language sql stable as $$
    select h.po_hdr_id, h.po_no, h.po_date, h.po_status, h.sap_status, h.sap_order_no, coalesce(d.dealercode, p.prospectcode),
           coalesce(d.dealername, p.prospectname), ci.cityname, l.part_id, pt.partnumber, pt.partdescription, l.part_qty, l.rate,
           l.netitemvalue, x.qty, greatest(l.part_qty - x.qty, 0), greatest(l.part_qty - x.qty, 0) * l.rate
    from dbo.po_hdr h
    join dbo.po_dtl l on l.po_hdr_id = h.po_hdr_id
    left join dbo.pa_part pt on pt.part_id = l.part_id
    left join dbo.adm_dealer d on h.prospect_type_id = 1 and d.dealer_id = h.from_id
    left join dbo.prospect_hdr p on h.prospect_type_id <> 1 and p.prospect_id = h.from_id
    left join dbo.adm_dealer_address a on d.dealer_id is not null and a.dealer_address_id = h.dealer_address_id
    left join dbo.cm_city ci on ci.city_id = coalesce(a.city_id, (select pa.city_id from dbo.prospect_address pa
                                   where pa.prospect_id = p.prospect_id order by pa.is_default = 'Y' desc, pa.prospectaddress_id limit 1))
    cross join lateral (select coalesce(sum(i.totalquantity), 0) as qty from dbo.invoice_dtl i
                        where i.ponumber = h.po_no and i.partid = l.part_id) x
    where h.po_status > 1 and h.po_date::date between coalesce($2, h.po_date)::date and coalesce($3, h.po_date)::date
      and (coalesce($6, '') = '' or h.po_no = $6) and (coalesce($7, 0) = 0 or h.po_hdr_id = $7)
      and dbo.rpt_co_inscope($1, $4, $5, h.plantid, ci.city_id, d.dealer_id);
$$;

-- The order report and the pending order report (PENDINGONLY: only what still has a quantity pending): DATAFOR 2 one row
-- an order line (dbo.rpt_co_orderlines), otherwise one row an order with its lines added up.
create function dbo.rpt_co_orders(fromdate timestamp, todate timestamp, areatypeid text, areaid text, ponumber text,
    datafor integer, userid integer, poid integer, pendingonly boolean)
returns setof refcursor language plpgsql as $$
declare r refcursor;
begin
    if datafor = 2 then
        open r for select o.* from dbo.rpt_co_orderlines(userid, fromdate, todate, areatypeid, areaid, ponumber, poid) o
                   where not pendingonly or o.pendingqty > 0 order by o.po_date, o.po_no, o.partnumber;
    else
        open r for select o.po_hdr_id, o.po_no, o.po_date, o.po_status, o.sap_status, o.sap_order_no, o.customercode, o.customername,
                          o.cityname, count(*)::integer as total_item, sum(o.part_qty) as total_qty, sum(o.amount) as amount,
                          sum(o.dispatchedqty) as dispatchedqty, sum(o.pendingqty) as pendingqty, sum(o.pendingvalue) as pendingvalue
                   from dbo.rpt_co_orderlines(userid, fromdate, todate, areatypeid, areaid, ponumber, poid) o
                   group by 1, 2, 3, 4, 5, 6, 7, 8, 9 having not pendingonly or sum(o.pendingqty) > 0 order by 3, 2;
    end if;
    return next r;
end $$;

-- The sale order report (dbo.rpt_co_orders).
create function dbo.usp_rpt_poreport(fromdate timestamp default null, todate timestamp default null, areatypeid text default null,
    areaid text default null, ponumber text default null, datafor integer default null, userid integer default null,
    poid integer default null)
returns setof refcursor language sql as $$
    select * from dbo.rpt_co_orders($1, $2, $3, $4, $5, $6, $7, $8, false);
$$;

-- The pending order report: placed orders with a quantity not dispatched yet (dbo.rpt_co_orders).
create function dbo.usp_rpt_popendingorder(fromdate timestamp default null, todate timestamp default null, areatypeid text default null,
    areaid text default null, datafor integer default null, userid integer default null, poid integer default null,
    ponumber text default null)
returns setof refcursor language sql as $$
    select * from dbo.rpt_co_orders($1, $2, $3, $4, $8, $5, $6, $7, true);
$$;

-- Invoice lines dispatched against placed orders in the user's scope (dbo.rpt_co_orderlines: the line carries the
-- order's number and one of its parts), invoiced between the dates, with the order line's quantity and what is pending.
create function dbo.rpt_co_dispatchlines(fromdate timestamp, todate timestamp, areatypeid text, areaid text, userid integer, ponumber text)
returns table (po_hdr_id integer, po_no text, po_date timestamp, customercode text, customername text, cityname text,
    invoice_id integer, invoicenumber text, invoicedate timestamp, lrnumber text, lrdate timestamp, transport text,
    vehichlenumber text, part_id integer, partnumber text, partdescription text, orderedqty numeric, dispatchedqty integer,
    unitprice numeric, basicvalue numeric, pendingqty numeric)
language sql stable as $$
    select o.po_hdr_id, o.po_no, o.po_date, o.customercode, o.customername, o.cityname, v.invoice_id, v.invoicenumber,
           v.invoicedate, v.lrnumber, v.lrdate, v.transport, v.vehichlenumber, o.part_id, o.partnumber, o.partdescription,
           o.part_qty, i.totalquantity, i.unitprice, i.basicvalue, o.pendingqty
    from dbo.rpt_co_orderlines($5, null, null, $3, $4, $6, null) o
    join dbo.invoice_dtl i on i.ponumber = o.po_no and i.partid = o.part_id
    join dbo.invoice_hdr v on v.invoice_id = i.invoice_id
    where v.invoicedate::date between coalesce($1, v.invoicedate)::date and coalesce($2, v.invoicedate)::date;
$$;

-- The dispatch report: one row an invoice line against an order (dbo.rpt_co_dispatchlines); DATAFOR names the page.
create function dbo.usp_rpt_podispatchorder(fromdate timestamp default null, todate timestamp default null, areatypeid text default null,
    areaid text default null, datafor integer default null, userid integer default null, ponumber text default null)
returns setof refcursor language plpgsql as $$
declare r refcursor;
begin
    open r for select d.* from dbo.rpt_co_dispatchlines(fromdate, todate, areatypeid, areaid, userid, ponumber) d
               order by d.invoicedate, d.invoicenumber, d.po_no, d.partnumber;
    return next r;
end $$;

-- The dispatch report's headers: one row an order and an invoice against it, with its lines and quantity and value added up.
create function dbo.usp_rpt_podispatchorder_hdr(fromdate timestamp default null, todate timestamp default null, areatypeid text default null,
    areaid text default null, datafor integer default null, userid integer default null, ponumber text default null)
returns setof refcursor language plpgsql as $$
declare r refcursor;
begin
    open r for select d.po_hdr_id, d.po_no, d.po_date, d.customercode, d.customername, d.cityname, d.invoice_id, d.invoicenumber,
                      d.invoicedate, d.lrnumber, d.lrdate, d.transport, d.vehichlenumber, count(*)::integer as total_item,
                      sum(d.dispatchedqty)::integer as dispatchedqty, sum(d.basicvalue) as basicvalue
               from dbo.rpt_co_dispatchlines(fromdate, todate, areatypeid, areaid, userid, ponumber) d
               group by 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13 order by 9, 8, 2;
    return next r;
end $$;
