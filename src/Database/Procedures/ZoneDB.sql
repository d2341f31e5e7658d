-- Procedures that ZoneDB calls.

-- The states of a country that no zone holds yet.
create function dbo.usp_getstatebycountryidnotinexistingzone(countryid integer)
returns setof dbo.cm_state language sql stable as $$
    select s.* from dbo.cm_state s
    where s.country_id = countryid
      and not exists (select 1 from dbo.cm_zone_state zs where zs.state_id = s.state_id)
    order by s.statename;
$$;
