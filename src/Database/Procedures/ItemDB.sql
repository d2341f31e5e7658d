-- Procedures that ItemDB calls.

-- The parts of a plant, by part number.
create function dbo.usp_getallpartlist(plantid integer)
returns setof dbo.pa_part language sql stable as $$
    select p.* from dbo.pa_part p where p.plant_id = usp_getallpartlist.plantid order by p.partnumber;
$$;

-- Logs a part's new price support (amount and period), ending the part's earlier active entries.
create function dbo.usp_insertpricesupportlog(partid integer, createdby text, fromdate timestamp, todate timestamp, pricesupport numeric)
returns void language sql as $$
    update dbo.part_pricesupport_log set isactive = 'N' where part_id = partid and isactive = 'Y';
    insert into dbo.part_pricesupport_log (part_id, from_date, to_date, price_suport, isactive, createdby, createddate)
    values (partid, fromdate, todate, pricesupport, 'Y', usp_insertpricesupportlog.createdby, localtimestamp);
$$;

-- Sets the current stock of parts from SAP rows (PLANT code, MATERIALCODE = SAP part number, CURRENTSTOCK).
create function dbo.updatepartstock(partstock jsonb)
returns void language sql as $$
    update dbo.pa_part p set currentstock = s."CURRENTSTOCK", modifieddate = localtimestamp
    from jsonb_to_recordset(partstock) as s("PLANT" text, "MATERIALCODE" text, "CURRENTSTOCK" numeric)
    left join dbo.cm_plant pl on pl.plantcode = s."PLANT"
    where p.sap_partnumber = s."MATERIALCODE" and (s."PLANT" is null or p.plant_id = pl.plant_id);
$$;

-- Stages SAP part rows (keys named like the columns of sync_part_stg, any case), then adds or updates
-- the part of each staged row whose plant and part family are known (matched by plant and SAP number,
-- the latest row winning; deletion flag X makes it inactive) and marks those rows synced.
create function dbo.usp_syncpart_stg(syncpartstg jsonb)
returns void language plpgsql as $$
begin
    insert into dbo.sync_part_stg (plant, partfamily, materialcode, description, hsncode, oldmaterialno, mrp, standarpack,
        standarpacking, catoem, catsegment, catsubsegment, catproduct, catproductsubcategory, materialtype, movingavgprice,
        valuationclass, pricecontrolindicator, basedunitmeasurment, createdby, createddate, changeby, changeddate, syncdate,
        issync, organization, gstrate, deletionflag, vehicletypecode, oemcode, subcategorycode, subsegmentcode)
    select r.plant, r.partfamily, r.materialcode, r.description, r.hsncode, r.oldmaterialno, r.mrp, r.standarpack,
        r.standarpacking, r.catoem, r.catsegment, r.catsubsegment, r.catproduct, r.catproductsubcategory, r.materialtype, r.movingavgprice,
        r.valuationclass, r.pricecontrolindicator, r.basedunitmeasurment, r.createdby, r.createddate, r.changeby, r.changeddate, localtimestamp,
        'N', r.organization, r.gstrate, r.deletionflag, r.vehicletypecode, r.oemcode, r.subcategorycode, r.subsegmentcode
    from jsonb_array_elements(syncpartstg) e,
         jsonb_populate_record(null::dbo.sync_part_stg, (select jsonb_object_agg(lower(k), v) from jsonb_each(e) as x(k, v))) r;

    with s as (
        select distinct on (pl.plant_id, st.materialcode) st.*, pl.plant_id, f.partfamily_id, f.subcategory_id,
               sc.productcategory_id, pc.segment_id, o.oem_id, v.vehicletype_id, u.uom_id,
               case when st.deletionflag = 'X' then 'N' else 'Y' end as active
        from dbo.sync_part_stg st
        join dbo.cm_plant pl on pl.plantcode = st.plant
        join dbo.cm_part_family f on f.partfamilycode = st.partfamily
        left join dbo.cm_sub_category sc on sc.subcategory_id = f.subcategory_id
        left join dbo.cm_product_category pc on pc.productcategory_id = sc.productcategory_id
        left join dbo.mst_oem o on o.oem_code = st.oemcode
        left join dbo.mst_vehicletype v on v.vehicletypecode = st.vehicletypecode
        left join dbo.mst_uom u on u.uomcd = st.basedunitmeasurment
        where st.issync = 'N'
        order by pl.plant_id, st.materialcode, st.id desc),
    changed as (
        update dbo.pa_part p set partfamily_id = s.partfamily_id, partdescription = s.description, hsncode = s.hsncode,
            mrp = s.mrp, std_pack = s.standarpacking, boxpack = s.standarpack, isactive = s.active, oem_id = s.oem_id,
            vehicletype_id = s.vehicletype_id, materialtype = s.materialtype, uom_id = s.uom_id, categoryid = s.productcategory_id,
            subcategoryid = s.subcategory_id, segmentid = s.segment_id, movingavgprice = nullif(s.movingavgprice, '')::numeric,
            valuationclass = s.valuationclass::text, pricecontrolindicator = s.pricecontrolindicator,
            gstrate = nullif(s.gstrate, '')::numeric, syncdate = localtimestamp, modifiedby = coalesce(s.changeby, 'SAP'),
            modifieddate = localtimestamp
        from s where p.plant_id = s.plant_id and p.sap_partnumber = s.materialcode)
    insert into dbo.pa_part (partfamily_id, plant_id, partnumber, partdescription, sap_partnumber, isactive, createdby, createddate,
        currentstock, mrp, discountamount, std_pack, boxpack, oem_id, vehicletype_id, materialtype, uom_id, hsncode, categoryid,
        subcategoryid, segmentid, syncdate, movingavgprice, valuationclass, pricecontrolindicator, gstrate, moq)
    select s.partfamily_id, s.plant_id, coalesce(nullif(s.oldmaterialno, ''), s.materialcode), s.description, s.materialcode, s.active,
        coalesce(s.createdby, 'SAP'), localtimestamp, 0, s.mrp, 0, s.standarpacking, s.standarpack, s.oem_id, s.vehicletype_id,
        s.materialtype, s.uom_id, s.hsncode, s.productcategory_id, s.subcategory_id, s.segment_id, localtimestamp,
        nullif(s.movingavgprice, '')::numeric, s.valuationclass::text, s.pricecontrolindicator, nullif(s.gstrate, '')::numeric,
        coalesce(s.standarpacking, 1)
    from s where not exists (select 1 from dbo.pa_part p where p.plant_id = s.plant_id and p.sap_partnumber = s.materialcode);

    update dbo.sync_part_stg st set issync = 'Y'
    where st.issync = 'N' and exists (select 1 from dbo.pa_part p join dbo.cm_plant pl on pl.plant_id = p.plant_id
                                      where pl.plantcode = st.plant and p.sap_partnumber = st.materialcode);
end;
$$;

-- Updates parts of the user's plant (all plants for a user without one) from Excel rows keyed by PARTNUMBER;
-- the other keys, named like pa_part's columns (any case), replace the values they give. A row with a
-- DISCOUNTAMOUNT logs the new price support, ending the part's earlier active entries.
create function dbo.usp_partupdatebyexcel(parthdr jsonb, userid integer)
returns void language sql as $$
    with x as (
        select r.* from jsonb_array_elements(parthdr) e,
             jsonb_populate_record(null::dbo.pa_part, (select jsonb_object_agg(lower(k), v) from jsonb_each(e) as j(k, v))) r),
    plant as (
        select coalesce(d.plant_id, m.plant_id) as plant_id from dbo.adm_user u
        left join dbo.adm_dealer d on d.dealer_id = u.dealer_id left join dbo.cm_emp m on m.emp_id = u.emp_id
        where u.user_id = usp_partupdatebyexcel.userid),
    u as (
        update dbo.pa_part p set partdescription = coalesce(x.partdescription, p.partdescription), mrp = coalesce(x.mrp, p.mrp),
            discountamount = coalesce(x.discountamount, p.discountamount), from_date = coalesce(x.from_date, p.from_date),
            to_date = coalesce(x.to_date, p.to_date), std_pack = coalesce(x.std_pack, p.std_pack),
            isstdpackapplicable = coalesce(x.isstdpackapplicable, p.isstdpackapplicable), moq = coalesce(x.moq, p.moq),
            isfeedbackapplicable = coalesce(x.isfeedbackapplicable, p.isfeedbackapplicable), hsncode = coalesce(x.hsncode, p.hsncode),
            gstrate = coalesce(x.gstrate, p.gstrate), isactive = coalesce(x.isactive, p.isactive), npd_year = coalesce(x.npd_year, p.npd_year),
            modifiedby = userid::text, modifieddate = localtimestamp
        from x where p.partnumber = x.partnumber
          and ((select plant_id from plant) is null or p.plant_id = (select plant_id from plant))
        returning p.part_id, p.from_date, p.to_date, p.discountamount, x.discountamount as given),
    ended as (
        update dbo.part_pricesupport_log l set isactive = 'N' from u
        where l.part_id = u.part_id and u.given is not null and l.isactive = 'Y')
    insert into dbo.part_pricesupport_log (part_id, from_date, to_date, price_suport, isactive, createdby, createddate)
    select u.part_id, u.from_date, u.to_date, u.discountamount, 'Y', userid::text, localtimestamp from u where u.given is not null;
$$;

-- Ends the price support of parts whose support period is over: the amount goes back to 0 and the log entry is closed.
create function dbo.usp_resetpricesupport()
returns void language sql as $$
    update dbo.pa_part set discountamount = 0, from_date = null, to_date = null, modifieddate = localtimestamp
    where to_date < current_date;
    update dbo.part_pricesupport_log set isactive = 'N' where isactive = 'Y' and to_date < current_date;
$$;
