-- Procedures that ProspectDB calls.

-- Removes a prospect's addresses and product categories before its edit saves them again.
create function dbo.usp_prospect_deleteaddressandcategorybyprospectid(prospectid integer)
returns void language sql as $$
    delete from dbo.prospect_address where prospect_id = prospectid;
    delete from dbo.prospect_productcategory where prospect_id = prospectid;
$$;

-- Prospects with their type's name: the rows that the prospect lists below return.
create view dbo.prospect_with_type as
    select h.*, t.prospecttypename from dbo.prospect_hdr h
    join dbo.cm_prospect_type t on t.prospecttype_id = h.prospecttype_id;

-- The prospects of the user's plant (prospect_hdr.plant holds the plant's code or id), with their type's name.
create function dbo.usp_getprospectbyplant(userid integer)
returns setof dbo.prospect_with_type language sql stable as $$
    select h.* from dbo.prospect_with_type h
    join dbo.cm_plant p on h.plant in (p.plantcode, p.plant_id::text)
    where p.plant_id = dbo.emp_userplant(userid)
    order by h.prospectcode;
$$;

-- The active prospects of a prospect type whose default address is in a city.
create function dbo.usp_getcustomersbyusertypecity(cityid integer, usertype integer)
returns setof dbo.prospect_with_type language sql stable as $$
    select h.* from dbo.prospect_with_type h
    where h.prospecttype_id = usertype and h.isactive = 'Y'
      and exists (select 1 from dbo.prospect_address a where a.prospect_id = h.prospect_id and a.city_id = cityid and a.is_default = 'Y')
    order by h.prospectname;
$$;

-- The active customers of a city as Customer rows: for user type 'DEALER' the dealers with their default
-- address there, else the prospects whose type has that code (or id).
create function dbo.usp_getcustomersbyusertypecity(cityid integer, usertype text)
returns table (customer_id integer, customercode text, customername text, prospecttype_id integer, city_id integer,
               cityname text, mobileno text, email text)
language sql stable as $$
    select d.dealer_id, d.dealercode, d.dealername, null::integer, c.city_id, c.cityname, d.dealermobileno1, d.dealeremail_id
    from dbo.adm_dealer d
    join dbo.adm_dealer_address a on a.dealer_id = d.dealer_id and a.is_default = 'Y'
    join dbo.cm_city c on c.city_id = a.city_id
    where upper(usertype) = 'DEALER' and a.city_id = cityid and d.isactive = 'Y'
    union all
    select h.prospect_id, h.prospectcode, h.prospectname, h.prospecttype_id, c.city_id, c.cityname, h.prospect_mobileno1, h.prospect_emailid
    from dbo.prospect_hdr h
    join dbo.cm_prospect_type t on t.prospecttype_id = h.prospecttype_id
    join dbo.prospect_address a on a.prospect_id = h.prospect_id and a.is_default = 'Y'
    join dbo.cm_city c on c.city_id = a.city_id
    where usertype in (t.prospecttypecode, t.prospecttype_id::text) and a.city_id = cityid and h.isactive = 'Y'
    order by 3;
$$;
