-- Procedures that ReportMasterDB calls: claim, account, DSR, travel and scheme reports.

-- Whether a dealer is within a report's reach: its default address in a city that AREATYPEID/AREAID select
-- (usp_getgeographybyareafiter; any city without AREAID, or with '' or '0') and seen by the user (any user without USERID): a
-- dealer's user sees that dealer, others the dealers of their plant or in their areas (a user with no plant all).
-- (plpgsql: usp_getgeographybyareafiter is made by UserAreaDB.sql, which loads after this file.)
create function dbo.rptc_dealerinscope(dealerid integer, userid integer, areatypeid text, areaid text) returns boolean language plpgsql stable as $$
begin
    return (coalesce(areaid, '') in ('', '0') or exists (select 1 from dbo.adm_dealer_address a
                join dbo.usp_getgeographybyareafiter(nullif(areatypeid, '')::integer, 'REPORT', areaid, userid) g on g.city_id = a.city_id
                where a.dealer_id = rptc_dealerinscope.dealerid and a.is_default = 'Y'))
       and (userid is null or exists (select 1 from dbo.adm_user u, dbo.adm_dealer d
                where u.user_id = userid and d.dealer_id = rptc_dealerinscope.dealerid
                  and case when u.dealer_id is not null then u.dealer_id = d.dealer_id
                      else dbo.emp_userplant(userid) is null or d.plant_id = dbo.emp_userplant(userid)
                        or exists (select 1 from dbo.adm_dealer_address a join dbo.adm_user_area ua on ua.city_id = a.city_id
                                   where a.dealer_id = d.dealer_id and ua.user_id = u.user_id and ua.isactive = 'Y') end));
end $$;

-- Whether a date falls in the days from FROMDATE to TODATE (an open end when null).
create function dbo.rptc_indates(d timestamp, fromdate timestamp, todate timestamp) returns boolean language sql immutable as $$
    select (fromdate is null or d::date >= fromdate::date) and (todate is null or d::date <= todate::date);
$$;

-- Whether a part is among ITEMID (comma-separated): item group ids with ITEMTYPEID 2, else part ids; any part without ITEMID.
create function dbo.rptc_partinfilter(partid integer, itemtypeid text, itemid text) returns boolean language sql stable as $$
    select coalesce(itemid, '') = '' or case when itemtypeid = '2'
        then exists (select 1 from dbo.item_group_dtl g where g.part_id = partid and g.itemgrphdr_id = any (string_to_array(itemid, ',')::integer[]))
        else partid = any (string_to_array(itemid, ',')::integer[]) end;
$$;

-- The claims (not drafts) of dealers in reach dated in the period, of one number or id when given.
create function dbo.rptc_claims(fromdate timestamp, todate timestamp, userid integer, areatypeid text, areaid text, claimnumber text, claimid integer)
returns setof dbo.claim_hdr language sql stable as $$
    select c.* from dbo.claim_hdr c
    where coalesce(c.claimstatusid, 0) <> 0 and dbo.rptc_indates(c.claimdate, fromdate, todate)
      and (coalesce(claimnumber, '') = '' or c.claimno = claimnumber) and (rptc_claims.claimid is null or c.claimid = rptc_claims.claimid)
      and dbo.rptc_dealerinscope(c.dealerid, userid, areatypeid, areaid);
$$;

-- Claim report: a row per claim with its dealer and the sums of its lines.
create function dbo.usp_rpt_claimreport(fromdate timestamp default null, todate timestamp default null, areatypeid text default null,
    areaid text default null, claimnumber text default null, datafor integer default null, userid integer default null, claimid integer default null)
returns setof refcursor language plpgsql as $$
declare c refcursor;
begin
    open c for
    select h.claimid, h.claimno, h.claimdate, h.claimstatusid, d.dealercode, d.dealername, h.remarks, count(l.claimdtlid)::integer as items,
        sum(l.rejectedqty) rejectedqty, sum(l.freshqty) freshqty, sum(l.focqty) focqty, sum(l.totalqty) totalqty,
        sum(l.rcvtotalqty) rcvtotalqty, sum(l.itemvalueclaim) itemvalueclaim, sum(l.itemvaluerecived) itemvaluerecived
    from dbo.rptc_claims(fromdate, todate, userid, areatypeid, areaid, claimnumber, claimid) h
    join dbo.adm_dealer d on d.dealer_id = h.dealerid left join dbo.claim_dtl l on l.claimid = h.claimid
    group by h.claimid, h.claimno, h.claimdate, h.claimstatusid, d.dealercode, d.dealername, h.remarks
    order by h.claimdate, h.claimid;
    return next c;
end $$;

-- The lines of claims: of one claim (ids null), or of the claims that the claim report's filters select.
create function dbo.rptc_claimlines(claimid integer, fromdate timestamp = null, todate timestamp = null, userid integer = null,
    areatypeid text = null, areaid text = null, claimnumber text = null, single boolean = true)
returns table (claimid integer, claimno text, claimdate timestamp, dealercode text, dealername text, partnumber text, partdescription text,
    claimreasonname text, actclaimreasonname text, rejectedqty numeric, freshqty numeric, focqty numeric, totalqty numeric, rcvrejectedqty numeric,
    rcvfreshqty numeric, rcvfocqty numeric, rcvtotalqty numeric, totaldiffqty numeric, itemrate numeric, itemvalueclaim numeric, itemvaluerecived numeric, remarks text)
language sql stable as $$
    select h.claimid, h.claimno, h.claimdate, d.dealercode, d.dealername, p.partnumber, p.partdescription, r.claimreasonname, a.claimreasonname,
        l.rejectedqty, l.freshqty, l.focqty, l.totalqty, l.rcvrejectedqty, l.rcvfreshqty, l.rcvfocqty, l.rcvtotalqty, l.totaldiffqty,
        l.itemrate, l.itemvalueclaim, l.itemvaluerecived, l.remarks
    from dbo.claim_hdr h join dbo.claim_dtl l on l.claimid = h.claimid
    left join dbo.adm_dealer d on d.dealer_id = h.dealerid left join dbo.pa_part p on p.part_id = l.part_id
    left join dbo.cm_claimreason r on r.claimreasonid = l.claimreasonid left join dbo.cm_claimreason a on a.claimreasonid = l.actclaimreasonid
    where case when single then h.claimid = rptc_claimlines.claimid
          else h.claimid in (select c.claimid from dbo.rptc_claims(fromdate, todate, userid, areatypeid, areaid, claimnumber, rptc_claimlines.claimid) c) end
    order by h.claimdate, h.claimid, l.claimdtlid;
$$;

-- Claim report for Excel (DATAFOR 2): a row per claim line with its claim, dealer, part and reasons.
create function dbo.usp_rpt_claimreportexcel(fromdate timestamp default null, todate timestamp default null, areatypeid text default null,
    areaid text default null, claimnumber text default null, datafor integer default null, userid integer default null, claimid integer default null)
returns setof refcursor language plpgsql as $$
declare c refcursor;
begin
    open c for select * from dbo.rptc_claimlines(claimid, fromdate, todate, userid, areatypeid, areaid, claimnumber, false);
    return next c;
end $$;

-- The claim report's sub-report: the lines of one claim.
create function dbo.usp_rpt_sub_claimreport(claimid integer) returns setof refcursor language plpgsql as $$
declare c refcursor;
begin
    open c for select * from dbo.rptc_claimlines(claimid);
    return next c;
end $$;

-- Sale-return claims summed per dealer: claims, quantities and values claimed and received (of one claim reason
-- when CASETYPEID is given).
create function dbo.usp_claim_salereturnclaimsummary(fromdate timestamp default null, todate timestamp default null, userid integer default null,
    areatypeid text default null, areaid text default null, casetypeid text default null)
returns setof refcursor language plpgsql as $$
declare c refcursor;
begin
    open c for
    select d.dealer_id, d.dealercode, d.dealername, count(distinct h.claimid)::integer as claims, sum(l.totalqty) totalqty,
        sum(l.rcvtotalqty) rcvtotalqty, sum(l.itemvalueclaim) itemvalueclaim, sum(l.itemvaluerecived) itemvaluerecived
    from dbo.rptc_claims(fromdate, todate, userid, areatypeid, areaid, null, null) h
    join dbo.adm_dealer d on d.dealer_id = h.dealerid join dbo.claim_dtl l on l.claimid = h.claimid
    where coalesce(casetypeid, '') = '' or l.claimreasonid = casetypeid::integer
    group by d.dealer_id, d.dealercode, d.dealername order by d.dealername;
    return next c;
end $$;

-- Quantities claimed against received per claim reason (the actual reason when one was set): rejected, fresh,
-- FOC, total and the difference; of one claim when CLAIMID is given.
create function dbo.usp_claim_recivedrejectqtywiseclaimsummary(fromdate timestamp default null, todate timestamp default null,
    userid integer default null, areatypeid text default null, areaid text default null, claimid text default null)
returns setof refcursor language plpgsql as $$
declare c refcursor;
begin
    open c for
    select r.claimreasonid, r.claimreasonname, count(distinct h.claimid)::integer as claims,
        sum(l.rejectedqty) rejectedqty, sum(l.freshqty) freshqty, sum(l.focqty) focqty, sum(l.totalqty) totalqty,
        sum(l.rcvrejectedqty) rcvrejectedqty, sum(l.rcvfreshqty) rcvfreshqty, sum(l.rcvfocqty) rcvfocqty, sum(l.rcvtotalqty) rcvtotalqty,
        sum(coalesce(l.totalqty, 0) - coalesce(l.rcvtotalqty, 0)) diffqty
    from dbo.rptc_claims(fromdate, todate, userid, areatypeid, areaid, null, nullif(claimid, '')::integer) h
    join dbo.claim_dtl l on l.claimid = h.claimid join dbo.cm_claimreason r on r.claimreasonid = coalesce(l.actclaimreasonid, l.claimreasonid)
    group by r.claimreasonid, r.claimreasonname order by r.claimreasonname;
    return next c;
end $$;

-- The SAP account statement rows of dealers in reach (customer number = dealer code less leading zeros), with
-- debit and credit: the row's own, else its amount by sign or indicator (H/C/CR credit).
create function dbo.rptc_statement(userid integer, areatypeid text, areaid text)
returns table (dealer_id integer, dealercode text, dealername text, postingdate timestamp, documentno text, documenttype text, itemtext text, dr numeric, cr numeric)
language sql stable as $$
    select d.dealer_id, d.dealercode, d.dealername, coalesce(s.postingdate, s.documentdate), s.documentno, s.documenttype, s.itemtext,
        coalesce(s.debitamount, case when v.credit then 0 else abs(s.amount) end, 0), coalesce(s.creditamount, case when v.credit then abs(s.amount) else 0 end, 0)
    from dbo.account_statement_stg s join dbo.adm_dealer d on ltrim(d.dealercode, '0') = ltrim(s.customernumber, '0')
    cross join lateral (select s.amount < 0 or upper(coalesce(s.debitcredit_indicator, '')) in ('H', 'C', 'CR') as credit) v
    where dbo.rptc_dealerinscope(d.dealer_id, userid, areatypeid, areaid);
$$;

-- Account ledger statement: table 1 per dealer the opening balance (debits less credits before FROMDATE), the period's
-- debits and credits and the closing balance; table 2 the period's rows with the running balance.
create function dbo.usp_rpt_accountleaderstatement(fromdate timestamp default null, todate timestamp default null, userid integer default null,
    areatypeid text default null, areaid text default null)
returns setof refcursor language plpgsql as $$
declare summary refcursor; lines refcursor;
begin
    open summary for
    select s.dealer_id, s.dealercode, s.dealername, coalesce(sum(s.dr - s.cr) filter (where s.postingdate::date < fromdate::date), 0) openingbalance,
        coalesce(sum(s.dr) filter (where dbo.rptc_indates(s.postingdate, fromdate, todate)), 0) debitamount,
        coalesce(sum(s.cr) filter (where dbo.rptc_indates(s.postingdate, fromdate, todate)), 0) creditamount,
        coalesce(sum(s.dr - s.cr) filter (where dbo.rptc_indates(s.postingdate, null, todate)), 0) closingbalance
    from dbo.rptc_statement(userid, areatypeid, areaid) s
    group by s.dealer_id, s.dealercode, s.dealername order by s.dealername;
    return next summary;
    open lines for
    select * from (select s.dealercode, s.dealername, s.postingdate, s.documentno, s.documenttype, s.itemtext, s.dr debitamount, s.cr creditamount,
        sum(s.dr - s.cr) over (partition by s.dealer_id order by s.postingdate, s.documentno) balanceamount
        from dbo.rptc_statement(userid, areatypeid, areaid) s where dbo.rptc_indates(s.postingdate, null, todate)) x
    where dbo.rptc_indates(x.postingdate, fromdate, null) order by x.dealername, x.postingdate, x.documentno;
    return next lines;
end $$;

-- The open items (bills) of dealers in reach dated up to ASOF (all when null), with their age in days at ASOF (today when null).
create function dbo.rptc_outstanding(asof timestamp, userid integer, areatypeid text, areaid text)
returns table (dealer_id integer, dealercode text, dealername text, billno text, billdate timestamp, documenttype text, amount numeric, days integer)
language sql stable as $$
    select d.dealer_id, d.dealercode, d.dealername, coalesce(o.billno, o.accountdocno), coalesce(o.billdate, o.documentdate, o.postingdate), o.documenttype,
        coalesce(o.amount, o.billamount, 0), coalesce(asof, localtimestamp)::date - coalesce(o.billdate, o.documentdate, o.postingdate, localtimestamp)::date
    from dbo.outstanding_stg o join dbo.adm_dealer d on ltrim(d.dealercode, '0') = ltrim(o.customernumber, '0')
    where dbo.rptc_indates(coalesce(o.billdate, o.documentdate, o.postingdate), null, asof) and dbo.rptc_dealerinscope(d.dealer_id, userid, areatypeid, areaid);
$$;

-- Account outstanding at FROMDATE: table 1 per dealer the bills and the amount due, table 2 the bills with their age.
create function dbo.usp_rpt_accountoutstanding(fromdate timestamp default null, userid integer default null, areatypeid text default null,
    areaid text default null)
returns setof refcursor language plpgsql as $$
declare summary refcursor; lines refcursor;
begin
    open summary for
    select o.dealer_id, o.dealercode, o.dealername, count(*)::integer as bills, sum(o.amount) amount
    from dbo.rptc_outstanding(fromdate, userid, areatypeid, areaid) o group by o.dealer_id, o.dealercode, o.dealername order by o.dealername;
    return next summary;
    open lines for select * from dbo.rptc_outstanding(fromdate, userid, areatypeid, areaid) o order by o.dealername, o.billdate, o.billno;
    return next lines;
end $$;

-- Bill-wise ageing at FROMDATE: each bill's amount in the first bucket its age fits (up to AGE_1 days, up to
-- AGE_2, ... up to AGE_5, then above AGE_5); a row per bill, or per dealer when REPORTTYPE is 'S', 'SUMMARY' or '2'.
create function dbo.usp_rpt_billwiseageing(fromdate timestamp default null, userid integer default null, areatypeid text default null,
    areaid text default null, age_1 text default null, age_2 text default null, age_3 text default null, age_4 text default null,
    age_5 text default null, reporttype text default null)
returns setof refcursor language plpgsql as $$
declare c refcursor; summary boolean := upper(coalesce(reporttype, '')) in ('S', 'SUMMARY', '2');
begin
    open c for
    with b as (select o.*, case when o.days <= age_1::integer then 1 when o.days <= age_2::integer then 2 when o.days <= age_3::integer then 3
                                when o.days <= age_4::integer then 4 when o.days <= age_5::integer then 5 else 6 end as bucket
               from dbo.rptc_outstanding(fromdate, userid, areatypeid, areaid) o)
    select b.dealercode, b.dealername, case when summary then null else b.billno end billno, case when summary then null else b.billdate end billdate,
        max(b.days) days, sum(b.amount) amount, sum(b.amount) filter (where bucket = 1) bucket1, sum(b.amount) filter (where bucket = 2) bucket2,
        sum(b.amount) filter (where bucket = 3) bucket3, sum(b.amount) filter (where bucket = 4) bucket4,
        sum(b.amount) filter (where bucket = 5) bucket5, sum(b.amount) filter (where bucket = 6) bucket6
    from b group by 1, 2, 3, 4 order by 2, 4, 3;
    return next c;
end $$;

-- Daily sales tracking: per employee and plan day, the visits planned and unplanned, those checked in, the first
-- check-in and last check-out, and the orders booked on the plan; plans of the user's plant (all for a user with no
-- plant), counting the visits in the cities that AREATYPEID/AREAID select (all without AREAID, or with '' or '0').
create function dbo.usp_dsr_dailysalestracking(fromdate timestamp default null, todate timestamp default null, areatypeid text default null,
    areaid text default null, userid text default null)
returns setof refcursor language plpgsql as $$
declare c refcursor; uid integer := nullif(userid, '')::integer;
begin
    open c for
    select e.emp_id, e.empcode, e.empname, h.planid, h.plancode, h.plandate::date plandate,
        count(*) filter (where l.is_palnnedvisit = 'Y')::integer as plannedvisits, count(*) filter (where coalesce(l.is_palnnedvisit, 'N') <> 'Y')::integer as unplannedvisits,
        count(l.checkintime)::integer as visited, min(l.checkintime) firstcheckin, max(l.checkouttime) lastcheckout,
        (select count(*) from dbo.po_hdr o where o.dsrplanid = h.planid)::integer as orders,
        (select coalesce(sum(o.final_amount), 0) from dbo.po_hdr o where o.dsrplanid = h.planid) ordervalue
    from dbo.dsr_hdr h join dbo.cm_emp e on e.emp_id = h.emp_id join dbo.dsr_dtl l on l.planid = h.planid
    where dbo.rptc_indates(h.plandate, fromdate, todate)
      and (uid is null or dbo.emp_userplant(uid) is null or coalesce(h.plantid, e.plant_id) = dbo.emp_userplant(uid))
      and (coalesce(areaid, '') in ('', '0') or l.cityid in (select g.city_id from dbo.usp_getgeographybyareafiter(nullif(areatypeid, '')::integer, 'REPORT', areaid, uid) g))
    group by e.emp_id, e.empcode, e.empname, h.planid, h.plancode, h.plandate
    order by h.plandate::date, e.empname;
    return next c;
end $$;

-- DSR for print: table 1 the employee (of the user's plant) with the period's plans and visits counted, table 2 each visit.
create function dbo.usp_dsr_pdf(fromdate timestamp default null, todate timestamp default null, empid integer default null, userid integer default null)
returns setof refcursor language plpgsql as $$
declare head refcursor; lines refcursor;
begin
    create temp table if not exists rptc_dsr (planid integer) on commit drop;
    delete from rptc_dsr;
    insert into rptc_dsr select h.planid from dbo.dsr_hdr h join dbo.cm_emp e on e.emp_id = h.emp_id
    where h.emp_id = empid and dbo.rptc_indates(h.plandate, fromdate, todate)
      and (userid is null or dbo.emp_userplant(userid) is null or e.plant_id = dbo.emp_userplant(userid));
    open head for
    select e.emp_id, e.empcode, e.empname, fromdate, todate, (select count(*) from rptc_dsr)::integer as plans,
        (select count(*) from dbo.dsr_dtl l where l.planid in (select planid from rptc_dsr))::integer as visits,
        (select count(l.checkintime) from dbo.dsr_dtl l where l.planid in (select planid from rptc_dsr))::integer as visited
    from dbo.cm_emp e where e.emp_id = empid;
    return next head;
    open lines for
    select h.plancode, h.plandate, l.dtlplan_id, l.purpose, l.prospectname, l.marketname, c.cityname, l.is_palnnedvisit, l.planintime, l.plantouttime,
        l.checkintime, l.checkouttime, l.remarks, l.actual_remarks
    from dbo.dsr_hdr h join dbo.dsr_dtl l on l.planid = h.planid left join dbo.cm_city c on c.city_id = l.cityid
    where h.planid in (select planid from rptc_dsr) order by h.plandate, l.planintime, l.dtlplan_id;
    return next lines;
end $$;

-- A travel expense claim's heads: each expense as date, head, detail and amount.
create function dbo.rptc_travellines(trvlexpid integer) returns table (expdate timestamp, head text, detail text, amount numeric) language sql stable as $$
    select d.date, 'Local travel', concat_ws(' - ', d.source, d.destination, m.travelmodename), d.fare
    from dbo.travel_exp_detail d left join dbo.cm_travelmode m on m.travelmodeid = d.travelmodeid where d.trvlexpid = rptc_travellines.trvlexpid
    union all select f.depdate, 'Fare', concat_ws(' - ', fc.cityname, tc.cityname, m.travelmodename), f.fare from dbo.travel_fare f
        left join dbo.cm_city fc on fc.city_id = f.fromstation left join dbo.cm_city tc on tc.city_id = f.tostation
        left join dbo.cm_travelmode m on m.travelmodeid = f.travelmode where f.trvlexpid = rptc_travellines.trvlexpid
    union all select l.fromdate, 'Lodging', concat_ws(' - ', c.cityname, l.nightspent || ' night(s)'), coalesce(l.amount, 0) + coalesce(l.daamount, 0)
        from dbo.travel_lodging l left join dbo.cm_city c on c.city_id = l.cityid where l.trvlexpid = rptc_travellines.trvlexpid
    union all select t.expdate, 'Tiffin', t.remark, t.amount from dbo.travel_tiffin t where t.trvlexpid = rptc_travellines.trvlexpid
    union all select o.date, 'Other', o.remark, o.otherexp_amount from dbo.travel_other o where o.trvlexpid = rptc_travellines.trvlexpid;
$$;

-- The header of a travel expense claim with its user's employee.
create function dbo.rptc_travelhead(trvlexpid integer)
returns table (trvlexpid integer, travelexpcode text, fromdate timestamp, todate timestamp, status integer, total_amount numeric, usercode text, empcode text, empname text)
language sql stable as $$
    select h.trvlexpid, h.travelexpcode, h.fromdate, h.todate, h.status, h.total_amount, u.usercode, e.empcode, e.empname
    from dbo.travel_exp_hdr h left join dbo.adm_user u on u.user_id = h.user_id left join dbo.cm_emp e on e.emp_id = u.emp_id
    where h.trvlexpid = rptc_travelhead.trvlexpid;
$$;

-- Travel expense report: table 1 the claim, then its local travel, fares, lodging, tiffin and other expenses.
create function dbo.usp_travel_report(trvlexpid integer) returns setof refcursor language plpgsql as $$
declare h refcursor; d refcursor; f refcursor; l refcursor; t refcursor; o refcursor;
begin
    open h for select * from dbo.rptc_travelhead(trvlexpid);
    return next h;
    open d for select x.* from dbo.travel_exp_detail x where x.trvlexpid = usp_travel_report.trvlexpid order by x.date, x.trvlexpdetailid;
    return next d;
    open f for select x.* from dbo.travel_fare x where x.trvlexpid = usp_travel_report.trvlexpid order by x.depdate, x.fareexpid;
    return next f;
    open l for select x.* from dbo.travel_lodging x where x.trvlexpid = usp_travel_report.trvlexpid order by x.fromdate, x.travel_lodgingid;
    return next l;
    open t for select x.* from dbo.travel_tiffin x where x.trvlexpid = usp_travel_report.trvlexpid order by x.expdate, x.tiffinexpid;
    return next t;
    open o for select x.* from dbo.travel_other x where x.trvlexpid = usp_travel_report.trvlexpid order by x.date, x.other_id;
    return next o;
end $$;

-- Travel expense for print: table 1 the claim with its amount per head and in all, table 2 every expense by date.
create function dbo.usp_travel_commonreportforpdf(trvlexpid integer) returns setof refcursor language plpgsql as $$
declare h refcursor; l refcursor;
begin
    open h for
    select x.*, s.* from dbo.rptc_travelhead(trvlexpid) x cross join lateral (select
        sum(amount) filter (where head = 'Local travel') localtravel, sum(amount) filter (where head = 'Fare') fare,
        sum(amount) filter (where head = 'Lodging') lodging, sum(amount) filter (where head = 'Tiffin') tiffin,
        sum(amount) filter (where head = 'Other') other, coalesce(sum(amount), 0) totalexpense from dbo.rptc_travellines(usp_travel_commonreportforpdf.trvlexpid)) s;
    return next h;
    open l for select * from dbo.rptc_travellines(trvlexpid) order by 1, 2;
    return next l;
end $$;

-- Volume schemes given on placed orders (kept in po_appliedscheme) dated in the period, of the user's plant (all
-- for a user with no plant), of the parts ITEMTYPEID/ITEMID select and of scheme CLAIMID when given: per scheme and
-- part the orders, quantity, discount percent and amount.
create function dbo.usp_dashboard_volumewisescheme(fromdate timestamp default null, todate timestamp default null, userid integer default null,
    itemtypeid text default null, itemid text default null, claimid text default null)
returns setof refcursor language plpgsql as $$
declare c refcursor;
begin
    open c for
    select s.scheme_id, s.schemecode, s.schemename, p.part_id, p.partnumber, p.partdescription, count(distinct h.po_hdr_id)::integer as orders,
        sum(l.part_qty) qty, max(a.dscountperamt) discountper, sum(a.discountamt) discountamt
    from dbo.po_appliedscheme a join dbo.po_hdr h on h.po_hdr_id = a.poid join dbo.scheme_hdr s on s.scheme_id = a.schemeid
    join dbo.pa_part p on p.part_id = a.partid
    join lateral (select sum(d.part_qty) part_qty from dbo.po_dtl d where d.po_hdr_id = a.poid and d.part_id = a.partid) l on true
    where h.po_status > 1 and dbo.rptc_indates(h.po_date, fromdate, todate) and dbo.rptc_partinfilter(p.part_id, itemtypeid, itemid)
      and (coalesce(claimid, '') = '' or s.scheme_id = claimid::integer)
      and (userid is null or dbo.emp_userplant(userid) is null or h.plantid = dbo.emp_userplant(userid))
    group by s.scheme_id, s.schemecode, s.schemename, p.part_id, p.partnumber, p.partdescription order by s.schemename, p.partnumber;
    return next c;
end $$;

-- Price support given on parts (ItemDB's log) whose period meets the report's, of the user's plant (all for a user
-- with no plant) and of the parts ITEMTYPEID/ITEMID select: each support with the quantity that placed orders took
-- in the days both periods share and the support due on it.
create function dbo.usp_dashboard_pricesuportscheme(fromdate timestamp default null, todate timestamp default null, userid integer default null,
    itemtypeid text default null, itemid text default null, claimid text default null)
returns setof refcursor language plpgsql as $$
declare c refcursor;
begin
    open c for
    select g.id, p.part_id, p.partnumber, p.partdescription, g.from_date, g.to_date, g.price_suport, g.isactive, q.qty, q.qty * g.price_suport supportamount
    from dbo.part_pricesupport_log g join dbo.pa_part p on p.part_id = g.part_id
    cross join lateral (select coalesce(sum(d.part_qty), 0) qty from dbo.po_dtl d join dbo.po_hdr h on h.po_hdr_id = d.po_hdr_id
                        where d.part_id = g.part_id and h.po_status > 1 and dbo.rptc_indates(h.po_date, g.from_date, g.to_date)
                          and dbo.rptc_indates(h.po_date, fromdate, todate)) q
    where (todate is null or g.from_date::date <= todate::date) and (fromdate is null or g.to_date is null or g.to_date::date >= fromdate::date)
      and dbo.rptc_partinfilter(p.part_id, itemtypeid, itemid)
      and (userid is null or dbo.emp_userplant(userid) is null or p.plant_id = dbo.emp_userplant(userid))
    order by p.partnumber, g.from_date, g.id;
    return next c;
end $$;
