-- Procedures that DashboardDB calls.

-- Whether a dealer lies in what a user may see on the dashboards and sale reports (SaleReportDB's
-- procedures use it too): a dealer's user sees only that dealer; other users the dealers of their plant
-- (every plant for a user without one) whose default address is in one of their active areas (anywhere
-- for a user without areas), narrowed, when an area type and ids are given, to the cities that
-- dbo.usp_getgeographybyareafiter selects.
create function dbo.dash_dealerinscope(userid integer, areatypeid integer, areaid text, dealerid integer)
returns boolean language plpgsql stable as $$
declare
    own integer := (select u.dealer_id from dbo.adm_user u where u.user_id = userid);
    plant integer := dbo.emp_userplant(userid);
    city integer := (select a.city_id from dbo.adm_dealer_address a where a.dealer_id = dealerid
                     order by a.is_default = 'Y' desc, a.dealer_address_id limit 1);
begin
    return (own is null or own = dealerid)
       and (plant is null or plant = (select d.plant_id from dbo.adm_dealer d where d.dealer_id = dealerid))
       and (not exists (select 1 from dbo.adm_user_area ua where ua.user_id = userid and ua.isactive = 'Y')
            or city in (select ua.city_id from dbo.adm_user_area ua where ua.user_id = userid and ua.isactive = 'Y'))
       and (areatypeid is null or coalesce(areaid, '') = ''
            or city in (select g.city_id from dbo.usp_getgeographybyareafiter(areatypeid, '', areaid, userid) g));
end $$;

-- The placed orders (status above 1) and the invoices (value less discount, by line) that a user may see,
-- dated between the dates (either may be null), of parts of the segment when one is given.
create function dbo.dash_orders(userid integer, areatypeid integer, areaid text, fromdate timestamp, todate timestamp, segmentid integer default null)
returns table (po_hdr_id integer, dealer_id integer, po_date timestamp, part_id integer, qty numeric, value numeric)
language sql stable as $$
    select h.po_hdr_id, h.from_id, h.po_date, l.part_id, l.part_qty, coalesce(l.netitemvalue, 0)
    from dbo.po_hdr h join dbo.po_dtl l on l.po_hdr_id = h.po_hdr_id left join dbo.pa_part p on p.part_id = l.part_id
    where h.po_status > 1 and (fromdate is null or h.po_date >= fromdate::date) and (todate is null or h.po_date < todate::date + 1)
      and (dash_orders.segmentid is null or p.segmentid = dash_orders.segmentid)
      and dbo.dash_dealerinscope(userid, areatypeid, areaid, h.from_id);
$$;

create function dbo.dash_sales(userid integer, areatypeid integer, areaid text, fromdate timestamp, todate timestamp, segmentid integer default null)
returns table (invoice_id integer, dealer_id integer, invoicedate timestamp, invoicedtl_id integer, part_id integer, qty numeric, value numeric)
language sql stable as $$
    select h.invoice_id, h.dealerid, h.invoicedate, l.invoicedtl_id, l.partid, l.totalquantity,
           coalesce(l.basicvalue, 0) - coalesce(l.discount, 0)
    from dbo.invoice_hdr h join dbo.invoice_dtl l on l.invoice_id = h.invoice_id left join dbo.pa_part p on p.part_id = l.partid
    where (fromdate is null or h.invoicedate >= fromdate::date) and (todate is null or h.invoicedate < todate::date + 1)
      and (dash_sales.segmentid is null or p.segmentid = dash_sales.segmentid)
      and dbo.dash_dealerinscope(userid, areatypeid, areaid, h.dealerid);
$$;

-- The common dashboard: one row of totals (placed orders, their value, invoices, sale value, the targets
-- of the months in the period, pending complaints), then order and sale value month by month.
create function dbo.usp_dashboard_commondashboard(fromdate timestamp default null, todate timestamp default null,
    segmentid integer default null, userid integer default null, userarea integer default null, userareaid text default null)
returns setof refcursor language plpgsql as $$
declare a refcursor := 'totals'; b refcursor := 'monthly';
begin
    open a for select
        (select count(distinct o.po_hdr_id)::integer from dbo.dash_orders(userid, userarea, userareaid, fromdate, todate, segmentid) o) totalorders,
        (select coalesce(sum(o.value), 0) from dbo.dash_orders(userid, userarea, userareaid, fromdate, todate, segmentid) o) ordervalue,
        (select count(distinct s.invoice_id)::integer from dbo.dash_sales(userid, userarea, userareaid, fromdate, todate, segmentid) s) totalinvoices,
        (select coalesce(sum(s.value), 0) from dbo.dash_sales(userid, userarea, userareaid, fromdate, todate, segmentid) s) salevalue,
        (select coalesce(sum(t.monthlytarget), 0) from dbo.adm_dealer_target t
         where to_date(t.year || ' ' || left(t.month, 3), 'YYYY Mon') between date_trunc('month', coalesce(fromdate, '-infinity'))
               and coalesce(todate, 'infinity') and dbo.dash_dealerinscope(userid, userarea, userareaid, t.dealerid)) target,
        (select count(*)::integer from dbo.complaint_hdr c where c.complaintstatus = 1
         and dbo.dash_dealerinscope(userid, userarea, userareaid, c.dealerid)) pendingcomplaints;
    return next a;
    open b for select to_char(m, 'YYYY-MM') as month, sum(v) filter (where k = 'O') ordervalue, sum(v) filter (where k = 'S') salevalue
        from (select date_trunc('month', o.po_date) m, 'O' k, o.value v from dbo.dash_orders(userid, userarea, userareaid, fromdate, todate, segmentid) o
              union all select date_trunc('month', s.invoicedate), 'S', s.value from dbo.dash_sales(userid, userarea, userareaid, fromdate, todate, segmentid) s) x
        group by m order by m;
    return next b;
end $$;

-- The budget dashboard: placed orders by segment of their parts (the segments under a main segment when
-- one is given), with the quantity, order value and sale value of each, over the period; SCREENNO names the page.
create function dbo.usp_dashboard_segmentwiseorder(fromdate timestamp default null, todate timestamp default null,
    mainsegment integer default null, areatypeid text default null, areaid text default null, userid integer default null,
    screenno integer default null)
returns setof refcursor language plpgsql as $$
declare a refcursor := 'segments'; t integer := nullif(areatypeid, '')::integer;
begin
    open a for select g.segment_id, g.segmentname,
            coalesce(sum(x.qty) filter (where x.k = 'O'), 0) orderqty, coalesce(sum(x.v) filter (where x.k = 'O'), 0) ordervalue,
            coalesce(sum(x.v) filter (where x.k = 'S'), 0) salevalue
        from (select o.part_id, o.qty, o.value v, 'O' k from dbo.dash_orders(userid, t, areaid, fromdate, todate) o
              union all select s.part_id, s.qty, s.value, 'S' from dbo.dash_sales(userid, t, areaid, fromdate, todate) s) x
        join dbo.pa_part p on p.part_id = x.part_id join dbo.cm_segment g on g.segment_id = p.segmentid
        where mainsegment is null or mainsegment in (g.segment_id, g.mainsegmentid)
        group by g.segment_id, g.segmentname order by g.segmentname;
    return next a;
end $$;

-- The sales dashboard: the orders (drafts, status 1, and placed ones) that a user may see over the period,
-- by status with their count and value, then by dealer the placed order value against the sale value;
-- SCREENNO names the page.
create function dbo.usp_dashboard_getsaleordersummary(fromdate timestamp default null, todate timestamp default null,
    segmentid integer default null, userid integer default null, areatypeid integer default null, areaid text default null,
    screenno integer default null)
returns setof refcursor language plpgsql as $$
declare a refcursor := 'status'; b refcursor := 'dealers';
begin
    open a for select h.po_status, case when h.po_status = 1 then 'Draft' else 'Placed' end statusname,
            count(*)::integer ordercount, coalesce(sum(h.final_amount), 0) ordervalue
        from dbo.po_hdr h
        where (fromdate is null or h.po_date >= fromdate::date) and (todate is null or h.po_date < todate::date + 1)
          and (segmentid is null or exists (select 1 from dbo.po_dtl l join dbo.pa_part p on p.part_id = l.part_id
                                            where l.po_hdr_id = h.po_hdr_id and p.segmentid = usp_dashboard_getsaleordersummary.segmentid))
          and dbo.dash_dealerinscope(userid, areatypeid, areaid, h.from_id)
        group by h.po_status order by h.po_status;
    return next a;
    open b for select d.dealer_id, d.dealercode, d.dealername, coalesce(sum(x.v) filter (where x.k = 'O'), 0) ordervalue,
            coalesce(sum(x.v) filter (where x.k = 'S'), 0) salevalue
        from (select o.dealer_id, o.value v, 'O' k from dbo.dash_orders(userid, areatypeid, areaid, fromdate, todate, segmentid) o
              union all select s.dealer_id, s.value, 'S' from dbo.dash_sales(userid, areatypeid, areaid, fromdate, todate, segmentid) s) x
        join dbo.adm_dealer d on d.dealer_id = x.dealer_id
        group by d.dealer_id, d.dealercode, d.dealername order by d.dealername;
    return next b;
end $$;

-- The complaint trend: the complaints of the last twelve months that a user may see, month by month,
-- counted in all and by status (1 pending, 2 approved, 3 rejected).
create function dbo.usp_dashboard_complainttrend(userid integer default null, areatypeid integer default null, areaid text default null)
returns setof refcursor language plpgsql as $$
declare a refcursor := 'trend';
begin
    open a for select to_char(date_trunc('month', c.complaintdate), 'YYYY-MM') as month, count(*)::integer total,
            (count(*) filter (where c.complaintstatus = 1))::integer pending,
            (count(*) filter (where c.complaintstatus = 2))::integer approved,
            (count(*) filter (where c.complaintstatus = 3))::integer rejected
        from dbo.complaint_hdr c
        where c.complaintdate >= date_trunc('month', localtimestamp) - interval '11 months'
          and dbo.dash_dealerinscope(userid, areatypeid, areaid, c.dealerid)
        group by 1 order by 1;
    return next a;
end $$;

-- The app's dashboard for a user: today's attendance (the latest check-in), today's DSR visits of the
-- user's plans (planned, visited = checked in), and the user's orders of this month (count and value).
create function dbo.usp_app_dashborddetail(userid integer)
returns setof refcursor language plpgsql as $$
declare a refcursor := 'attendance'; b refcursor := 'dsr'; c refcursor := 'orders';
    emp integer := (select u.emp_id from dbo.adm_user u where u.user_id = userid);
begin
    open a for select e.empattid, e.checkintime, e.checkouttime, e.checkinaddress, e.checkoutaddress
        from dbo.emp_attendance e where e.userid = usp_app_dashborddetail.userid and e.checkintime::date = current_date
        order by e.checkintime desc limit 1;
    return next a;
    open b for select count(d.dtlplan_id)::integer planned, count(d.checkintime)::integer visited
        from dbo.dsr_hdr h join dbo.dsr_dtl d on d.planid = h.planid
        where (h.createrid = userid or h.emp_id = emp) and coalesce(d.planintime, h.plandate)::date = current_date;
    return next b;
    open c for select count(*)::integer ordercount, coalesce(sum(h.final_amount), 0) ordervalue
        from dbo.po_hdr h where h.created_id = userid and h.po_date >= date_trunc('month', localtimestamp);
    return next c;
end $$;
