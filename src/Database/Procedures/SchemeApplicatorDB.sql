-- Procedures that SchemeApplicatorDB calls.

-- Saves a scheme from its header row (Scheme_Id 0: a new one, numbered SCH00001... unless it brings a code;
-- else the header changes) and replaces its slabs, parties, items, item groups and party groups by the rows given.
-- The action is logged in SCHEME_STATUSLOG. SCHEMENO is the scheme's code.
create function dbo.usp_scheme_insertupdate(actionname text, userid integer, schemehdr jsonb, schemeslabdtl jsonb, schemedealerdtl jsonb,
    schemeitemdtl jsonb, schemeitemgroupmapping jsonb, schemepartygroupmapping jsonb, out schemeno text) language plpgsql as $$
declare h record; sid integer;
begin
    select * into h from jsonb_to_recordset(schemehdr) as t("Scheme_Id" integer, "SchemeCode" text, "SchemeName" text, "SchemeStatus" integer,
        "Approve_Remarks" text, "Apply_on_Id" integer, "From_Date" timestamp, "To_Date" timestamp, "IsActive" text, "CreatedBy" text,
        "CreatedOn" timestamp, "ModifyBy" text);
    if coalesce(h."Scheme_Id", 0) = 0 then
        insert into dbo.scheme_hdr (schemecode, schemename, schemestatus, apply_on_id, from_date, to_date, isactive, createdby, createdon,
                                    approve_remarks, plantid)
        values (h."SchemeCode", h."SchemeName", coalesce(h."SchemeStatus", 0), h."Apply_on_Id", h."From_Date", h."To_Date", h."IsActive",
                h."CreatedBy", coalesce(h."CreatedOn", now()), h."Approve_Remarks",
                dbo.emp_userplant(userid))
        returning scheme_id into sid;
        update dbo.scheme_hdr set schemecode = 'SCH' || lpad(sid::text, 5, '0') where scheme_id = sid and coalesce(schemecode, '') = '';
    else
        sid := h."Scheme_Id";
        update dbo.scheme_hdr set schemename = h."SchemeName", schemestatus = coalesce(h."SchemeStatus", 0), apply_on_id = h."Apply_on_Id",
               from_date = h."From_Date", to_date = h."To_Date", isactive = h."IsActive", approve_remarks = h."Approve_Remarks",
               modifyby = h."ModifyBy", modifyon = now()
        where scheme_id = sid;
        delete from dbo.scheme_slab_dtl where scheme_id = sid;
        delete from dbo.scheme_dealer_dtl where scheme_id = sid;
        delete from dbo.scheme_item_dtl where scheme_id = sid;
        delete from dbo.scheme_itemgroup_mapping where scheme_id = sid;
        delete from dbo.scheme_partygroup_mapping where scheme_id = sid;
    end if;
    insert into dbo.scheme_slab_dtl (scheme_id, min_qty, min_item, x_factor, discount_rate_or_qty, remarks, createdby, createdon, modifyby, modifyon)
    select sid, t."Min_Qty", t."Min_Item", t."X_Factor", t."Discount_or_rate_Qty", t."Remarks", t."CreatedBy", coalesce(t."CreatedOn", now()), t."ModifyBy", t."ModifyOn"
    from jsonb_to_recordset(schemeslabdtl) as t("Min_Qty" integer, "Min_Item" integer, "X_Factor" text, "Discount_or_rate_Qty" numeric,
         "Remarks" text, "CreatedBy" text, "CreatedOn" timestamp, "ModifyBy" text, "ModifyOn" timestamp);
    insert into dbo.scheme_dealer_dtl (scheme_id, dealerid, createdby, createdon, modifyby, modifyon)
    select sid, t."Dealer_ID", t."CreatedBy", coalesce(t."CreatedOn", now()), t."ModifyBy", t."ModifyOn"
    from jsonb_to_recordset(schemedealerdtl) as t("Dealer_ID" integer, "CreatedBy" text, "CreatedOn" timestamp, "ModifyBy" text, "ModifyOn" timestamp);
    insert into dbo.scheme_item_dtl (scheme_id, item_id, min_qty, foc_item_id, foc_item_qty, createdby, createdon, modifyby, modifyon, mrp)
    select sid, t."Item_ID", t."Min_Qty", nullif(t."FOC_Item_ID", 0), t."FOC_Item_Qty", t."CreatedBy", coalesce(t."CreatedOn", now()),
           t."ModifyBy", t."ModifyOn", (select p.mrp from dbo.pa_part p where p.part_id = t."Item_ID")
    from jsonb_to_recordset(schemeitemdtl) as t("Item_ID" integer, "Min_Qty" integer, "FOC_Item_ID" integer, "FOC_Item_Qty" integer,
         "CreatedBy" text, "CreatedOn" timestamp, "ModifyBy" text, "ModifyOn" timestamp);
    insert into dbo.scheme_itemgroup_mapping (scheme_id, itemgroup_id, createdby, createdon, modifyby, modifyon)
    select sid, t."ITEMGROUP_ID", t."CREATEDBY", coalesce(t."CREATEDON", now()), t."MODIFYBY", t."MODIFYON"
    from jsonb_to_recordset(schemeitemgroupmapping) as t("ITEMGROUP_ID" integer, "CREATEDBY" text, "CREATEDON" timestamp, "MODIFYBY" text, "MODIFYON" timestamp);
    insert into dbo.scheme_partygroup_mapping (scheme_id, partygroup_id, createdby, createdon, modifyby, modifyon)
    select sid, t."PARTYGROUP_ID", t."CREATEDBY", coalesce(t."CREATEDON", now()), t."MODIFYBY", t."MODIFYON"
    from jsonb_to_recordset(schemepartygroupmapping) as t("PARTYGROUP_ID" integer, "CREATEDBY" text, "CREATEDON" timestamp, "MODIFYBY" text, "MODIFYON" timestamp);
    insert into dbo.scheme_statuslog (scheme_id, status, user_id, createdby, createddate)
    values (sid, actionname, userid, h."CreatedBy", now());
    select schemecode into schemeno from dbo.scheme_hdr where scheme_id = sid;
end $$;

-- The schemes of a screen for the user's plant (all where the user has none): screen 2 those not yet approved
-- or rejected, screen 3 the approved ones ('A'), any other screen all of them.
create function dbo.usp_scheme_getschemelistbyscreenno(screenno integer, userid integer)
returns setof dbo.scheme_hdr language sql stable as $$
    select h.* from dbo.scheme_hdr h
    left join (select coalesce(e.plant_id, d.plant_id) plant_id from dbo.adm_user u left join dbo.cm_emp e on e.emp_id = u.emp_id
               left join dbo.adm_dealer d on d.dealer_id = u.dealer_id where u.user_id = userid) u on true
    where (u.plant_id is null or h.plantid is null or h.plantid = u.plant_id)
      and case screenno when 2 then h.approve_status is null when 3 then h.approve_status = 'A' else true end
    order by h.scheme_id desc;
$$;

-- The line of a part for a party at a quantity: its MRP, the best discount percent its schemes give, and the rate.
create function dbo.usp_po_getdiscountrateitemwise(partid integer, fromid integer, prospecttyprid integer, partqty real, datafor text)
returns table (part_id integer, part_qty numeric, mrp numeric, discount numeric, rate numeric) language sql stable as $$
    select p.part_id, partqty::numeric, p.mrp, x.disc, round(p.mrp * (100 - x.disc) / 100, 2)
    from dbo.pa_part p,
         lateral (select coalesce(max(a.discount), 0) disc from dbo.applicable_schemes(fromid, prospecttyprid, p.part_id, partqty::numeric) a) x
    where p.part_id = partid;
$$;

-- The dealers (ids, comma separated) and parts (ids, comma separated) that an active scheme of the same kind
-- (apply-on) already has together, with that scheme.
create function dbo.check_part_availablity(apply_on_id integer, dealercodetxt text, part_idtxt text)
returns table (dealer_id integer, dealercode text, dealername text, part_id integer, partnumber text, scheme_id integer, schemename text)
language sql stable as $$
    select d.dealer_id, d.dealercode, d.dealername, p.part_id, p.partnumber, h.scheme_id, h.schemename
    from dbo.scheme_hdr h
    join dbo.scheme_dealer_dtl sd on sd.scheme_id = h.scheme_id join dbo.adm_dealer d on d.dealer_id = sd.dealerid
    join dbo.scheme_item_dtl si on si.scheme_id = h.scheme_id join dbo.pa_part p on p.part_id = si.item_id
    where h.apply_on_id = check_part_availablity.apply_on_id and h.isactive = 'Y'
      and coalesce(h.to_date::date, current_date) >= current_date
      and d.dealer_id::text = any (string_to_array(replace(dealercodetxt, ' ', ''), ','))
      and p.part_id::text = any (string_to_array(replace(part_idtxt, ' ', ''), ','))
    order by d.dealer_id, p.part_id;
$$;
