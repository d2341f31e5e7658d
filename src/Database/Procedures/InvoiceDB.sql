-- Procedures that InvoiceDB calls.

-- A table-valued parameter's rows as one jsonb array whose keys are lower case and trimmed (the
-- callers' DataTables name columns in mixed case, some with a trailing space), ready for
-- jsonb_populate_recordset on a table with the same column names. Used by InvoiceDB's procedures only.
create function dbo.invoicedb_rows(p jsonb, idcolumn text default null, idsequence text default null)
returns jsonb language sql as $$
    select coalesce(jsonb_agg(
        (select jsonb_object_agg(lower(trim(key)), value) from jsonb_each(e))
        || case when idcolumn is null then '{}'::jsonb else jsonb_build_object(idcolumn, nextval(idsequence)) end), '[]')
    from jsonb_array_elements(coalesce(p, '[]')) e;
$$;

-- SAP invoice lines into the staging table, unsynced (SYNC_INVOICE_DTL later moves them into invoices).
create function dbo.sync_invoicedtl_stg(invoicedtl jsonb) returns void language sql as $$
    insert into dbo.sync_invoice_stg
    select * from jsonb_populate_recordset(null::dbo.sync_invoice_stg,
        dbo.invoicedb_rows(invoicedtl, 'id', pg_get_serial_sequence('dbo.sync_invoice_stg', 'id')));
$$;

-- Old SAP invoices straight into the old invoice tables: a header per (customer, invoice number) of a
-- known dealer, not already there, with its amount summed from its lines, and its lines.
create function dbo.sync_invoicedtl_stg_old(invoicedtl jsonb) returns void language plpgsql as $$
begin
    drop table if exists old_invoice_rows;
    create temp table old_invoice_rows on commit drop as
    select r.*, d.dealer_id from jsonb_populate_recordset(null::dbo.sync_invoice_stg, dbo.invoicedb_rows(invoicedtl)) r
    join dbo.adm_dealer d on ltrim(d.dealercode, '0') = ltrim(r.customernumber, '0');

    insert into dbo.invoice_hdr_old (dealerid, invoicenumber, invoicedate, particulars, pendingday, lrnumber, lrdate,
        invoicetype, billingaddress, shippingaddress, transportmode, vehichlenumber, transport, ewaybillnumber,
        invoiceamount, syncdate, created_date, created_by)
    select dealer_id, invoicenumber, max(nullif(invoicedate, ''))::timestamp, max(particulars), max(nullif(numberofdays, ''))::integer,
        max(lrnumber), max(nullif(lrdate, ''))::timestamp, max(type), max(billadd), max(shipadd), max(transportmode),
        max(vehiclenumber), max(transport), max(ewaybill),
        sum(coalesce(nullif(basicvalue, '')::numeric, 0) - coalesce(nullif(discount, '')::numeric, 0) + coalesce(nullif(insurance, '')::numeric, 0)
            + coalesce(nullif(igst, '')::numeric, 0) + coalesce(nullif(cgst, '')::numeric, 0) + coalesce(nullif(sgst, '')::numeric, 0)),
        max(sycdate), now(), 'SAP'
    from old_invoice_rows r
    where not exists (select 1 from dbo.invoice_hdr_old h where h.invoicenumber = r.invoicenumber and h.dealerid = r.dealer_id)
    group by dealer_id, invoicenumber;

    insert into dbo.invoice_dtl_old (invoice_id, ponumber, podate, partid, partnumber, partdesc, sappartnumber, hsncode,
        totalquantity, unitprice, basicvalue, discount, insurance, igst, cgst, sgst, created_date, created_by)
    select h.invoice_id, r.ponumber, nullif(r.podate, '')::timestamp,
        (select p.part_id from dbo.pa_part p where p.sap_partnumber = r.materialnumber or p.partnumber = r.materialnumber limit 1),
        r.materialnumber, r.materialdescription, r.materialnumber, r.hsncode, nullif(r.totalquantity, '')::numeric::integer,
        nullif(r.unitprice, '')::numeric, nullif(r.basicvalue, '')::numeric, nullif(r.discount, '')::numeric,
        nullif(r.insurance, '')::numeric, nullif(r.igst, '')::numeric, nullif(r.cgst, '')::numeric, nullif(r.sgst, '')::numeric, now(), 'SAP'
    from old_invoice_rows r join dbo.invoice_hdr_old h on h.invoicenumber = r.invoicenumber and h.dealerid = r.dealer_id
    where not exists (select 1 from dbo.invoice_dtl_old l where l.invoice_id = h.invoice_id);
end $$;

-- SAP delivery (DA) rows merged into the DA staging table: a row for the same customer, material and
-- invoice is replaced, the others are added.
create function dbo.usp_sync_dainfo(dadtl jsonb) returns void language sql as $$
    delete from dbo.sap_dainfo_stg s
    using jsonb_populate_recordset(null::dbo.sap_dainfo_stg, dbo.invoicedb_rows(dadtl)) r
    where s.customernumber = r.customernumber and s.materialnumber = r.materialnumber and s.invoicenumber is not distinct from r.invoicenumber;
    insert into dbo.sap_dainfo_stg
    select * from jsonb_populate_recordset(null::dbo.sap_dainfo_stg,
        dbo.invoicedb_rows(dadtl, 'id', pg_get_serial_sequence('dbo.sap_dainfo_stg', 'id')));
$$;

-- SAP account statement rows merged into the statement table: a row for the same customer and
-- document number is replaced, the others are added.
create function dbo.usp_sync_accountinfo(accountdtl jsonb) returns void language sql as $$
    delete from dbo.account_statement_stg s
    using jsonb_populate_recordset(null::dbo.account_statement_stg, dbo.invoicedb_rows(accountdtl)) r
    where s.customernumber = r.customernumber and s.documentno = r.documentno;
    insert into dbo.account_statement_stg
    select * from jsonb_populate_recordset(null::dbo.account_statement_stg,
        dbo.invoicedb_rows(accountdtl, 'sno', pg_get_serial_sequence('dbo.account_statement_stg', 'sno')));
$$;

-- A customer's open items from SAP replace the ones held for that customer.
create function dbo.usp_sync_accountoutstanding(outstandingdtl jsonb, customerno text) returns void language sql as $$
    delete from dbo.outstanding_stg where customernumber = customerno;
    insert into dbo.outstanding_stg
    select * from jsonb_populate_recordset(null::dbo.outstanding_stg,
        dbo.invoicedb_rows(outstandingdtl, 'id', pg_get_serial_sequence('dbo.outstanding_stg', 'id')));
$$;

-- A dealer's invoices, the latest first.
create function dbo.usp_getlatestinvoicebydealerid(dealerid integer) returns setof dbo.invoice_hdr language sql stable as $$
    select * from dbo.invoice_hdr h where h.dealerid = usp_getlatestinvoicebydealerid.dealerid
    order by h.invoicedate desc nulls last, h.invoice_id desc;
$$;
