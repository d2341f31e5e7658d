-- Procedures that TerritoryDB calls.

-- The districts of a country's states that no territory holds yet.
create function dbo.usp_getdistrictbycountryidnotinexistingterritory(countryid integer)
returns setof dbo.cm_district language sql stable as $$
    select d.* from dbo.cm_district d
    join dbo.cm_state s on s.state_id = d.state_id
    where s.country_id = countryid
      and not exists (select 1 from dbo.cm_territory_district td where td.district_id = d.district_id)
    order by d.districtname;
$$;
