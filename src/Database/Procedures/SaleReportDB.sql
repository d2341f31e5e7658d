-- Procedures that SaleReportDB calls.
-- Each keeps the dealers that dbo.dash_dealerinscope (DashboardDB.sql) lets the user see, and orders
-- (placed, status above 1) and invoices dated between the dates (either may be null).

-- The sale order details: each line of the placed orders with its dealer, part, ordered, billed and pending
-- quantity and value. DATAFOR names the calling page (the other reports' callers don't pass it).
create function dbo.usp_dashboard_getsaleorderdetails(fromdate timestamp, todate timestamp, userid integer,
    areatypeid integer, areaid text, datafor text default '')
returns setof refcursor language plpgsql as $$
declare a refcursor := 'orders';
begin
    open a for select h.po_no, h.po_date, d.dealercode, d.dealername, p.partnumber, p.partdescription,
            l.part_qty orderqty, coalesce(l.billed_qty, 0) billedqty, l.part_qty - coalesce(l.billed_qty, 0) pendingqty, o.value
        from dbo.dash_orders(userid, areatypeid, areaid, fromdate, todate) o
        join dbo.po_hdr h on h.po_hdr_id = o.po_hdr_id join dbo.po_dtl l on l.po_hdr_id = h.po_hdr_id and l.part_id = o.part_id
        join dbo.adm_dealer d on d.dealer_id = o.dealer_id left join dbo.pa_part p on p.part_id = o.part_id
        order by h.po_date, h.po_no, l.displayorder;
    return next a;
end $$;

-- Order against sale: by dealer, the quantity and value ordered and invoiced.
create function dbo.usp_dashboard_ordervssale(fromdate timestamp, todate timestamp, userid integer,
    areatypeid integer, areaid text)
returns setof refcursor language plpgsql as $$
declare a refcursor := 'ordervssale';
begin
    open a for select d.dealer_id, d.dealercode, d.dealername,
            coalesce(sum(x.qty) filter (where x.k = 'O'), 0) orderqty, coalesce(sum(x.v) filter (where x.k = 'O'), 0) ordervalue,
            coalesce(sum(x.qty) filter (where x.k = 'S'), 0) saleqty, coalesce(sum(x.v) filter (where x.k = 'S'), 0) salevalue
        from (select o.dealer_id, o.qty, o.value v, 'O' k from dbo.dash_orders(userid, areatypeid, areaid, fromdate, todate) o
              union all select s.dealer_id, s.qty, s.value, 'S' from dbo.dash_sales(userid, areatypeid, areaid, fromdate, todate) s) x
        join dbo.adm_dealer d on d.dealer_id = x.dealer_id
        group by d.dealer_id, d.dealercode, d.dealername order by d.dealername;
    return next a;
end $$;

-- Target against achievement: by dealer, the monthly targets of the months in the period, the sale value
-- invoiced and the share of the target achieved (percent, null without a target).
create function dbo.usp_dashboard_tgtvsach(fromdate timestamp, todate timestamp, userid integer,
    areatypeid integer, areaid text)
returns setof refcursor language plpgsql as $$
declare a refcursor := 'tgtvsach';
begin
    open a for select d.dealer_id, d.dealercode, d.dealername, x.target, x.achievement,
            round(x.achievement * 100 / nullif(x.target, 0), 2) achievementper
        from (select k.dealer_id, coalesce(sum(k.t), 0) target, coalesce(sum(k.s), 0) achievement
              from (select t.dealerid dealer_id, t.monthlytarget t, null::numeric s from dbo.adm_dealer_target t
                    where to_date(t.year || ' ' || left(t.month, 3), 'YYYY Mon')
                          between date_trunc('month', coalesce(fromdate, '-infinity')) and coalesce(todate, 'infinity')
                      and dbo.dash_dealerinscope(userid, areatypeid, areaid, t.dealerid)
                    union all select s.dealer_id, null, s.value from dbo.dash_sales(userid, areatypeid, areaid, fromdate, todate) s) k
              group by k.dealer_id) x
        join dbo.adm_dealer d on d.dealer_id = x.dealer_id order by d.dealername;
    return next a;
end $$;

-- Product-wise sale: by part, the quantity and value invoiced and the number of dealers it went to.
create function dbo.usp_dashboard_productwisesale(fromdate timestamp, todate timestamp, userid integer,
    areatypeid integer, areaid text)
returns setof refcursor language plpgsql as $$
declare a refcursor := 'products';
begin
    open a for select p.part_id, p.partnumber, p.partdescription, sum(s.qty) saleqty, sum(s.value) salevalue,
            count(distinct s.dealer_id)::integer dealers
        from dbo.dash_sales(userid, areatypeid, areaid, fromdate, todate) s join dbo.pa_part p on p.part_id = s.part_id
        group by p.part_id, p.partnumber, p.partdescription order by salevalue desc, p.partnumber;
    return next a;
end $$;

-- The sale register: each invoice line with its invoice, dealer, part, quantity, price, value, taxes and total.
create function dbo.usp_dashboard_saleregister(fromdate timestamp, todate timestamp, userid integer,
    areatypeid integer, areaid text)
returns setof refcursor language plpgsql as $$
declare a refcursor := 'register';
begin
    open a for select h.invoicenumber, h.invoicedate, d.dealercode, d.dealername, l.partnumber, l.partdesc, l.hsncode,
            l.totalquantity, l.unitprice, l.basicvalue, l.discount, l.cgst, l.sgst, l.igst,
            s.value + coalesce(l.insurance, 0) + coalesce(l.cgst, 0) + coalesce(l.sgst, 0) + coalesce(l.igst, 0) total
        from dbo.dash_sales(userid, areatypeid, areaid, fromdate, todate) s
        join dbo.invoice_hdr h on h.invoice_id = s.invoice_id join dbo.invoice_dtl l on l.invoicedtl_id = s.invoicedtl_id
        join dbo.adm_dealer d on d.dealer_id = s.dealer_id
        order by h.invoicedate, h.invoicenumber, l.invoicedtl_id;
    return next a;
end $$;

-- New products (NPD) of a financial year ('2026' or '2026-27', from April): the active parts of the user's
-- plant (any plant for a user without one) whose NPD year is that year, with what was invoiced of each
-- in that year to the dealers the user may see.
create function dbo.usp_dashboard_npd(userid integer, financialyear text)
returns setof refcursor language plpgsql as $$
declare a refcursor := 'npd'; f date := make_date(left(financialyear, 4)::integer, 4, 1);
begin
    open a for select p.part_id, p.partnumber, p.partdescription, p.mrp, coalesce(sum(s.qty), 0) saleqty, coalesce(sum(s.value), 0) salevalue
        from dbo.pa_part p
        left join dbo.dash_sales(userid, null, null, f, (f + interval '1 year' - interval '1 day')::timestamp) s on s.part_id = p.part_id
        where p.npd_year = financialyear and coalesce(p.isactive, 'Y') = 'Y'
          and (dbo.emp_userplant(userid) is null or p.plant_id = dbo.emp_userplant(userid))
        group by p.part_id, p.partnumber, p.partdescription, p.mrp order by p.partnumber;
    return next a;
end $$;

-- Pending DA: the SAP delivery allocations (DIN) still pending (DIN pending quantity above 0) of the dealers
-- the user may see (by customer number without leading zeros), synced between the dates.
create function dbo.usp_dashboard_pendingda(fromdate timestamp, todate timestamp, userid integer,
    areatypeid integer, areaid text)
returns setof refcursor language plpgsql as $$
declare a refcursor := 'pendingda';
begin
    open a for select g.dinnumber, g.postingdate, d.dealercode, d.dealername, g.materialnumber, g.allocquantity,
            g.dinpendingqty, g.dealerprice, g.dinpendingqty * g.dealerprice pendingvalue, g.invoicenumber
        from dbo.sap_dainfo_stg g join dbo.adm_dealer d on d.dealercode = ltrim(g.customernumber, '0')
        where g.dinpendingqty > 0 and (fromdate is null or g.syncdate >= fromdate::date) and (todate is null or g.syncdate < todate::date + 1)
          and dbo.dash_dealerinscope(userid, areatypeid, areaid, d.dealer_id)
        order by g.syncdate, g.dinnumber;
    return next a;
end $$;

-- The stock price list: the active parts of the user's plant (any plant for a user without one) with
-- their stock, MRP, discount and net price.
create function dbo.usp_dashboard_stockpricelist(userid integer)
returns setof refcursor language plpgsql as $$
declare a refcursor := 'stock';
begin
    open a for select p.part_id, p.partnumber, p.sap_partnumber, p.partdescription, coalesce(p.currentstock, 0) currentstock,
            p.mrp, coalesce(p.discountamount, 0) discountamount, p.mrp - coalesce(p.discountamount, 0) netprice
        from dbo.pa_part p
        where coalesce(p.isactive, 'Y') = 'Y' and (dbo.emp_userplant(userid) is null or p.plant_id = dbo.emp_userplant(userid))
        order by p.partnumber;
    return next a;
end $$;
