-- Procedures that DealerDB calls.

-- The dealers of the user's plant (the plant of the user's employee, else of the user's dealer), by name.
create function dbo.usp_getalldealerbyplant(userid integer)
returns setof dbo.adm_dealer language sql stable as $$
    select d.* from dbo.adm_dealer d
    where d.plant_id = dbo.emp_userplant(userid)
    order by d.dealername;
$$;

-- The active dealers of the user's plant, by name.
create function dbo.usp_get_dealers(userid integer)
returns setof dbo.adm_dealer language sql stable as $$
    select d.* from dbo.usp_getalldealerbyplant(userid) d where d.isactive = 'Y';
$$;

-- The dealers of the user's plant whose default address lies in one of the user's active areas (cities);
-- type 'Y' or 'N' keeps only active or inactive dealers, anything else keeps all.
create function dbo.usp_getdealerbyuserarea(userid integer, type text)
returns setof dbo.adm_dealer language sql stable as $$
    select d.* from dbo.usp_getalldealerbyplant(userid) d
    where (type is null or type not in ('Y', 'N') or d.isactive = type)
      and exists (select 1 from dbo.adm_dealer_address a
                  join dbo.adm_user_area ua on ua.city_id = a.city_id and ua.user_id = userid and coalesce(ua.isactive, 'Y') = 'Y'
                  where a.dealer_id = d.dealer_id and a.is_default = 'Y');
$$;

-- Every dealer, of any plant, with any address in one of the user's active areas (the app's approval list);
-- type as in usp_getdealerbyuserarea.
create function dbo.usp_getalldealerbyuserarea(userid integer, type text)
returns setof dbo.adm_dealer language sql stable as $$
    select d.* from dbo.adm_dealer d
    where (type is null or type not in ('Y', 'N') or d.isactive = type)
      and exists (select 1 from dbo.adm_dealer_address a
                  join dbo.adm_user_area ua on ua.city_id = a.city_id and ua.user_id = userid and coalesce(ua.isactive, 'Y') = 'Y'
                  where a.dealer_id = d.dealer_id)
    order by d.dealername;
$$;

-- Active dealers filtered by the geography of their default address, their id and their party group;
-- 0 means no filter.
create function dbo.usp_getdealerdetailbygeography(country integer, zone integer, state integer, territary integer,
                                                   district integer, city integer, party integer, partygrp integer)
returns setof dbo.adm_dealer language sql stable as $$
    select d.* from dbo.adm_dealer d
    join dbo.adm_dealer_address a on a.dealer_id = d.dealer_id and a.is_default = 'Y'
    join dbo.cm_city c on c.city_id = a.city_id
    join dbo.cm_district di on di.district_id = c.district_id
    join dbo.cm_state s on s.state_id = di.state_id
    where d.isactive = 'Y'
      and (country = 0 or s.country_id = country)
      and (zone = 0 or exists (select 1 from dbo.cm_zone_state z where z.state_id = s.state_id and z.zone_id = zone))
      and (state = 0 or s.state_id = state)
      and (territary = 0 or exists (select 1 from dbo.cm_territory_district t where t.district_id = di.district_id and t.territory_id = territary))
      and (district = 0 or di.district_id = district)
      and (city = 0 or c.city_id = city)
      and (party = 0 or d.dealer_id = party)
      and (partygrp = 0 or exists (select 1 from dbo.party_group_dtl g where g.party_id = d.dealer_id and g.partygrphdr_id = partygrp))
    order by d.dealername;
$$;

-- The customers in a comma-separated list of cities: with datafor 'DEALER' (or 'D') the dealers of the user's
-- plant by their default address, else the active prospects of the user's plant of the given prospect type
-- (0: any type). Rows carry both the dealer and the prospect names of id, code and name.
create function dbo.usp_getcustomerbycityid(datafor text, cityids text, prospecttypeid integer, userid integer)
returns table (dealer_id integer, dealercode text, dealername text, prospect_id integer, prospectcode text,
               prospectname text, prospecttype_id integer, plant_id integer, isactive text, dealeremail_id text,
               prospect_emailid text, dealermobileno1 text, prospect_mobileno1 text, city_id integer, cityname text)
language sql stable as $$
    with cities as (select nullif(trim(x), '')::integer as city_id from unnest(string_to_array(cityids, ',')) x),
         plant as (select p.plant_id, p.plantcode from dbo.cm_plant p
                   where p.plant_id = dbo.emp_userplant(userid))
    select d.dealer_id, d.dealercode, d.dealername, d.dealer_id, d.dealercode, d.dealername, prospecttypeid, d.plant_id,
           d.isactive, d.dealeremail_id, d.dealeremail_id, d.dealermobileno1, d.dealermobileno1, c.city_id, c.cityname
    from dbo.adm_dealer d
    join dbo.adm_dealer_address a on a.dealer_id = d.dealer_id and a.is_default = 'Y'
    join dbo.cm_city c on c.city_id = a.city_id
    where upper(datafor) in ('DEALER', 'D') and a.city_id in (select city_id from cities)
      and d.plant_id in (select plant_id from plant)
    union all
    select h.prospect_id, h.prospectcode, h.prospectname, h.prospect_id, h.prospectcode, h.prospectname, h.prospecttype_id, pl.plant_id,
           h.isactive, h.prospect_emailid, h.prospect_emailid, h.prospect_mobileno1, h.prospect_mobileno1, c.city_id, c.cityname
    from dbo.prospect_hdr h
    join plant pl on h.plant in (pl.plantcode, pl.plant_id::text)
    join dbo.prospect_address a on a.prospect_id = h.prospect_id and a.is_default = 'Y'
    join dbo.cm_city c on c.city_id = a.city_id
    where upper(coalesce(datafor, '')) not in ('DEALER', 'D') and a.city_id in (select city_id from cities)
      and h.isactive = 'Y' and (prospecttypeid = 0 or h.prospecttype_id = prospecttypeid)
    order by 3;
$$;

-- usp_getcustomerbycityid for the app: the same customers as Customer rows.
create function dbo.usp_api_getcustomerbycityid(datafor text, cityids text, prospecttypeid integer, userid integer)
returns table (customer_id integer, customercode text, customername text, prospecttype_id integer, city_id integer,
               cityname text, mobileno text, email text)
language sql stable as $$
    select c.dealer_id, c.dealercode, c.dealername, c.prospecttype_id, c.city_id, c.cityname, c.dealermobileno1, c.dealeremail_id
    from dbo.usp_getcustomerbycityid(datafor, cityids, prospecttypeid, userid) c;
$$;

-- The transporters that the synced SAP customers of a plant name (latest sync first), one row each.
create function dbo.usp_gettranseporter(plantid integer)
returns table (dealercode text, dealername text, plant_id integer, transportzone text, syncdate timestamp(3))
language sql stable as $$
    select distinct on (s.transportcode) s.transportcode, s.transportname, p.plant_id, s.transportzone, s.syncdate
    from dbo.sap_dealer_stg s join dbo.cm_plant p on p.plantcode = s.plantcode
    where p.plant_id = plantid and coalesce(s.transportcode, '') <> ''
    order by s.transportcode, s.syncdate desc, s.id desc;
$$;

-- A dealer's monthly targets of a year.
create function dbo.usp_target_dealerwise(dealerid integer, year integer)
returns setof dbo.adm_dealer_target language sql stable as $$
    select t.* from dbo.adm_dealer_target t
    where t.dealerid = usp_target_dealerwise.dealerid and t.year = usp_target_dealerwise.year
    order by t.dealertartgetid;
$$;

-- Saves monthly dealer targets: a row with a known DEALERTARTGETID, or for a dealer, year and month that
-- already has one, updates it; any other row is inserted.
create function dbo.usp_dealertarget_insertupdate(dealertarget jsonb)
returns void language plpgsql as $$
declare r record;
begin
    for r in select * from jsonb_to_recordset(dealertarget) as t("DEALERTARTGETID" integer, "DEALERID" integer, "YEAR" integer,
             "MONTH" text, "MONTHLYTARGET" numeric, "CREATEDBY" text, "CREATEDDATE" timestamp, "MODIFIEDBY" text,
             "MODIFIEDDATE" timestamp, "SAP_MONTHLYTARGET" numeric)
    loop
        update dbo.adm_dealer_target set monthlytarget = r."MONTHLYTARGET", sap_monthlytarget = r."SAP_MONTHLYTARGET",
               modifiedby = r."MODIFIEDBY", modifieddate = r."MODIFIEDDATE"
        where dealertartgetid = r."DEALERTARTGETID"
           or (coalesce(r."DEALERTARTGETID", 0) = 0 and dealerid = r."DEALERID" and year = r."YEAR" and month = r."MONTH");
        if not found then
            insert into dbo.adm_dealer_target (dealerid, year, month, monthlytarget, createdby, createddate, sap_monthlytarget)
            values (r."DEALERID", r."YEAR", r."MONTH", r."MONTHLYTARGET", r."CREATEDBY", coalesce(r."CREATEDDATE", now()), r."SAP_MONTHLYTARGET");
        end if;
    end loop;
end $$;

-- Saves the product-category split of dealer targets: a known DEALER_CATTARGETID, or a target and category
-- that already has a row, is updated; any other row is inserted.
create function dbo.usp_dealer_targetcategorywise(dealercategorytarget jsonb)
returns void language plpgsql as $$
declare r record;
begin
    for r in select * from jsonb_to_recordset(dealercategorytarget) as t("DEALER_CATTARGETID" integer,
             "DEALERTARTGETID" integer, "PRODUCTCATEGORY_ID" integer, "MONTHLYTARGET" numeric)
    loop
        update dbo.adm_dealer_cat_target set monthlytarget = r."MONTHLYTARGET"
        where dealer_cattargetid = r."DEALER_CATTARGETID"
           or (coalesce(r."DEALER_CATTARGETID", 0) = 0 and dealertartgetid = r."DEALERTARTGETID"
               and productcategory_id = r."PRODUCTCATEGORY_ID");
        if not found then
            insert into dbo.adm_dealer_cat_target (dealertartgetid, productcategory_id, monthlytarget)
            values (r."DEALERTARTGETID", r."PRODUCTCATEGORY_ID", r."MONTHLYTARGET");
        end if;
    end loop;
end $$;

-- The SAP customer sync: stages the customer and its price-group discounts, then makes the dealer master
-- match it (dealer code = SAP code without its leading '0000'; plant by code; inactive when flagged
-- deleted), its address (city by name, pin by code, when both are known; the default address, unless the
-- customer is a relation party of another main dealer, whose address it is then) and the discount of each
-- product category of a discount's segment (by segment code).
create function dbo.sync_dealer_master_stg(salesorg text, distributionchannel text, customercode text, customerlinkage text,
    gstno text, vendorcode text, vendorlinkage text, customercreditlimit numeric, mobileno text, email text, companyname text,
    companyaddress text, city text, pincode text, state text, country text, customergroupcode text, customergroupname text,
    searchterm1 text, eccno text, exciseregno text, exciseregrange text, excisediv text, excisecommissionerate numeric,
    cstno text, lstno text, pan text, servicetaxregno text, paymentterms text, paymenttermstext text, reconaccount integer,
    cmcode text, transportcode text, transportname text, freightterms1 text, freightterms2 text, freightamount numeric,
    transportzone text, transportzonename text, deletionflag text, pricegroup numeric, pricegroupdescription text,
    unloadingpostring text, customercreatedby text, customercreationdate timestamp, lastcustomerchangesby text,
    lastcustomerchangesdate timestamp, cashmgmtacc integer, organization text, target text, light text, mirror text,
    horn text, electricals text, cable text, other text, cawling text, fendor text, bulb text, filter text,
    billingaddress text, plantcode text, syncdate timestamp, maindealercode text, discountdtl jsonb)
returns void language plpgsql as $$
declare
    stgid integer;
    code text := regexp_replace(customercode, '^0000', '');
    dealerid integer;
    cityid integer;
    pinid integer;
    isdefault text := case when coalesce(maindealercode, '') in ('', code, customercode) then 'Y' else 'N' end;
begin
    insert into dbo.sap_dealer_stg (salesorg, distributionchannel, customercode, customerlinkage, gstno, vendorcode, vendorlinkage,
        customercreditlimit, mobileno, email, companyname, companyaddress, city, pincode, state, country, customergroupcode,
        customergroupname, searchterm1, eccno, exciseregno, exciseregrange, excisediv, excisecommissionerate, cstno, lstno, pan,
        servicetaxregno, paymentterms, paymenttermstext, reconaccount, cmcode, transportcode, transportname, freightterms1,
        freightterms2, freightamount, transportzone, transportzonename, deletionflag, pricegroup, pricegroupdescription,
        unloadingpostring, customercreatedby, customercreationdate, lastcustomerchangesby, lastcustomerchangesdate, cashmgmtacc,
        organization, target, light, mirror, horn, electricals, cable, other, cawling, fendor, bulb, filter, billingaddress,
        plantcode, syncdate, issync, maindealercode)
    values (salesorg, distributionchannel, customercode, customerlinkage, gstno, vendorcode, vendorlinkage,
        customercreditlimit, mobileno, email, companyname, companyaddress, city, pincode, state, country, customergroupcode,
        customergroupname, searchterm1, eccno, exciseregno, exciseregrange, excisediv, excisecommissionerate, cstno, lstno, pan,
        servicetaxregno, paymentterms, paymenttermstext, reconaccount, cmcode, transportcode, transportname, freightterms1,
        freightterms2, freightamount, transportzone, transportzonename, deletionflag, pricegroup, pricegroupdescription,
        unloadingpostring, customercreatedby, customercreationdate, lastcustomerchangesby, lastcustomerchangesdate, cashmgmtacc,
        organization, target, light, mirror, horn, electricals, cable, other, cawling, fendor, bulb, filter, billingaddress,
        plantcode, syncdate, 'N', maindealercode)
    returning id into stgid;

    insert into dbo.sap_dealerdiscount_stg (sapdealerstgid, pricegroup, description, discountamount, segment)
    select stgid, t."PriceGroup", t."Description", t."Discount", t."Segment"
    from jsonb_to_recordset(coalesce(discountdtl, '[]')) as t("PriceGroup" text, "Description" text, "Discount" numeric, "Segment" text);

    select d.dealer_id into dealerid from dbo.adm_dealer d where d.dealercode = code;
    if dealerid is null then
        insert into dbo.adm_dealer (dealercode, createdby, createddate) values (code, 'SAP', syncdate) returning dealer_id into dealerid;
    end if;
    update dbo.adm_dealer d set dealername = companyname, plant_id = (select p.plant_id from dbo.cm_plant p where p.plantcode = sync_dealer_master_stg.plantcode),
        relationpartycode = maindealercode, gst_no = gstno, pan_no = pan, payterms = paymentterms, tpt = transportname,
        dealermobileno1 = mobileno, dealeremail_id = email, totalcreditlimit = customercreditlimit,
        distributionchannel = sync_dealer_master_stg.distributionchannel, transportzone = sync_dealer_master_stg.transportzone,
        isactive = case when coalesce(deletionflag, '') = '' then 'Y' else 'N' end,
        syncdate = sync_dealer_master_stg.syncdate, modifiedby = 'SAP', modifieddate = sync_dealer_master_stg.syncdate
    where d.dealer_id = dealerid;

    select c.city_id into cityid from dbo.cm_city c where lower(c.cityname) = lower(city) order by c.city_id limit 1;
    select p.pin_id into pinid from dbo.cm_pin p where p.pincode = sync_dealer_master_stg.pincode
    order by (p.city_id = cityid) desc, p.pin_id limit 1;
    if cityid is not null and pinid is not null then
        update dbo.adm_dealer_address a set dealeraddress1 = coalesce(billingaddress, companyaddress), city_id = cityid, pin_id = pinid,
            mobileno = sync_dealer_master_stg.mobileno, email = sync_dealer_master_stg.email,
            maindealercode = sync_dealer_master_stg.maindealercode, is_default = isdefault
        where a.dealer_id = dealerid;
        if not found then
            insert into dbo.adm_dealer_address (dealer_id, dealeraddress1, city_id, pin_id, mobileno, email, is_default, maindealercode)
            values (dealerid, coalesce(billingaddress, companyaddress), cityid, pinid, mobileno, email, isdefault, maindealercode);
        end if;
    end if;

    merge into dbo.adm_dealer_productcategory dp
    using (select pc.productcategory_id, max(t."Discount") as discount
           from jsonb_to_recordset(coalesce(discountdtl, '[]')) as t("Segment" text, "Discount" numeric)
           join dbo.cm_segment s on s.segmentcode = t."Segment"
           join dbo.cm_product_category pc on pc.segment_id = s.segment_id
           group by pc.productcategory_id) n
    on dp.dealer_id = dealerid and dp.productcategory_id = n.productcategory_id
    when matched then update set discountpercentage = n.discount
    when not matched then insert (dealer_id, productcategory_id, discountpercentage, createddate, createdby)
        values (dealerid, n.productcategory_id, n.discount, syncdate, 'SAP');

    update dbo.sap_dealer_stg set issync = 'Y' where id = stgid;
end $$;
