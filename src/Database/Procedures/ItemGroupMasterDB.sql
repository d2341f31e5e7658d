-- Procedures that ItemGroupMasterDB calls.

-- Removes the detail rows (parts) of an item group, before its new ones are written.
create function dbo.usp_item_group_dtl_deletedetailbyheaderid(itemgrouphdrid integer)
returns void language sql as $$
    delete from dbo.item_group_dtl where itemgrphdr_id = itemgrouphdrid;
$$;

-- The catalogue: parts narrowed by each filter given (segment, product category, sub-category,
-- part family, part, and item group, whose active detail rows name its parts).
create function dbo.sp_pa_part_getallpart(segmentid integer, productcategoryid integer, subcategoryid integer,
                                          partfamilyid integer, partid integer, groupid integer)
returns setof dbo.pa_part language sql stable as $$
    select p.* from dbo.pa_part p
    where (sp_pa_part_getallpart.segmentid is null or p.segmentid = sp_pa_part_getallpart.segmentid)
      and (productcategoryid is null or p.categoryid = productcategoryid)
      and (sp_pa_part_getallpart.subcategoryid is null or p.subcategoryid = sp_pa_part_getallpart.subcategoryid)
      and (partfamilyid is null or p.partfamily_id = partfamilyid)
      and (partid is null or p.part_id = partid)
      and (groupid is null or exists (select 1 from dbo.item_group_dtl d
                                      where d.itemgrphdr_id = groupid and d.part_id = p.part_id and d.isactive = 'Y'))
    order by p.partnumber;
$$;

-- The active rows one level below the areas AREAID (comma-separated ids; none given: all) of level AREATYPE:
-- 1 segments -> their product categories, 2 product categories -> sub-categories, 3 sub-categories -> part
-- families, 4 part families -> the parts of the user's plant (all plants for a user without one).
-- Each row has its id and name and the ids of the levels above it; a part also its MOQ as MIN_QTY.
-- DATAFOR names the calling page; the rows don't depend on it.
create function dbo.usp_getitemgroupbyareafiter(areatype integer, datafor text, areaid text, userid integer)
returns table (id integer, name text, segment_id integer, productcategory_id integer, subcategory_id integer,
               subcategoryname text, partfamily_id integer, part_id integer, min_qty integer)
language sql stable as $$
    with area as (select nullif(trim(a), '')::integer as id from unnest(string_to_array(areaid, ',')) a),
    plant as (select coalesce(d.plant_id, m.plant_id) as plant_id from dbo.adm_user u
              left join dbo.adm_dealer d on d.dealer_id = u.dealer_id left join dbo.cm_emp m on m.emp_id = u.emp_id
              where u.user_id = usp_getitemgroupbyareafiter.userid),
    item (id, name, segment_id, productcategory_id, subcategory_id, subcategoryname, partfamily_id, part_id, min_qty, parent) as (
        select c.productcategory_id, c.categoryname, c.segment_id, c.productcategory_id, null::integer, null::text,
               null::integer, null::integer, null::integer, c.segment_id
        from dbo.cm_product_category c where areatype = 1 and c.isactive = 'Y'
        union all
        select s.subcategory_id, s.subcategoryname, c.segment_id, s.productcategory_id, s.subcategory_id, s.subcategoryname,
               null, null, null, s.productcategory_id
        from dbo.cm_sub_category s join dbo.cm_product_category c on c.productcategory_id = s.productcategory_id
        where areatype = 2 and s.isactive = 'Y'
        union all
        select f.partfamily_id, f.partfamilyname, c.segment_id, s.productcategory_id, f.subcategory_id, s.subcategoryname,
               f.partfamily_id, null, null, f.subcategory_id
        from dbo.cm_part_family f left join dbo.cm_sub_category s on s.subcategory_id = f.subcategory_id
        left join dbo.cm_product_category c on c.productcategory_id = s.productcategory_id
        where areatype = 3 and f.isactive = 'Y'
        union all
        select p.part_id, p.partnumber, p.segmentid, p.categoryid, p.subcategoryid, null, p.partfamily_id, p.part_id,
               p.moq::integer, p.partfamily_id
        from dbo.pa_part p
        where areatype = 4 and p.isactive = 'Y'
          and ((select plant_id from plant) is null or p.plant_id = (select plant_id from plant)))
    select r.id, r.name, r.segment_id, r.productcategory_id, r.subcategory_id, r.subcategoryname, r.partfamily_id, r.part_id, r.min_qty
    from item r
    where not exists (select 1 from area where area.id is not null) or r.parent in (select area.id from area)
    order by r.name;
$$;

-- For the app: the rows of usp_getitemgroupbyareafiter (id and name) under the segment and product
-- category given, if any.
create function dbo.usp_api_getitembyareafiter(areatype integer, datafor text, areaid text, segmentid text, categoryid text, userid integer)
returns table (id integer, name text) language sql stable as $$
    select r.id, r.name from dbo.usp_getitemgroupbyareafiter(areatype, datafor, areaid, userid) r
    where (nullif(segmentid, '') is null or r.segment_id = segmentid::integer)
      and (nullif(categoryid, '') is null or r.productcategory_id = categoryid::integer);
$$;

-- For the app: the price list, the active parts of the user's plant (all plants for a user without one),
-- narrowed by segment, product category and part when given.
create function dbo.usp_api_getitempriselist(segmentid text, categoryid text, partid text, userid integer)
returns setof dbo.pa_part language sql stable as $$
    select p.* from dbo.pa_part p
    where p.isactive = 'Y'
      and (nullif(usp_api_getitempriselist.segmentid, '') is null or p.segmentid = usp_api_getitempriselist.segmentid::integer)
      and (nullif(usp_api_getitempriselist.categoryid, '') is null or p.categoryid = usp_api_getitempriselist.categoryid::integer)
      and (nullif(partid, '') is null or p.part_id = partid::integer)
      and p.plant_id is not distinct from coalesce(
            (select coalesce(d.plant_id, m.plant_id) from dbo.adm_user u
             left join dbo.adm_dealer d on d.dealer_id = u.dealer_id left join dbo.cm_emp m on m.emp_id = u.emp_id
             where u.user_id = usp_api_getitempriselist.userid), p.plant_id)
    order by p.partnumber;
$$;

-- The parts billed to the dealer on the invoices INVOICEID (comma-separated ids) that no complaint of
-- type CTYPEID names yet for the same invoice; USERID is the caller's and doesn't narrow them.
create function dbo.usp_complaint_getpartdetail(invoiceid text, dealerid integer, ctypeid integer, userid integer)
returns setof dbo.pa_part language sql stable as $$
    select p.* from dbo.pa_part p
    where exists (
        select 1 from dbo.invoice_hdr h join dbo.invoice_dtl d on d.invoice_id = h.invoice_id
        where h.invoice_id = any (string_to_array(usp_complaint_getpartdetail.invoiceid, ',')::integer[])
          and h.dealerid = usp_complaint_getpartdetail.dealerid
          and (d.partid = p.part_id or d.partid is null and d.sappartnumber = p.sap_partnumber)
          and not exists (select 1 from dbo.complaint_dtl cd join dbo.complaint_hdr ch on ch.complaintid = cd.complaintid
                          where cd.invoice_id = h.invoice_id and cd.partid = p.part_id
                            and ch.ctypeid = usp_complaint_getpartdetail.ctypeid))
    order by p.partnumber;
$$;
