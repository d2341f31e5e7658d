-- Procedures that UserAreaDB calls.

-- Gives a user the cities of a comma-separated list of city ids (CITYID): a city the user
-- already has a row for is made active again, any other gets a new active row. Other cities
-- of the user stay as they are (RemoveUserArea takes one away).
create function dbo.usp_userarea_insertupdate(cityid text, userid integer)
returns void language sql as $$
    update dbo.adm_user_area ua set isactive = 'Y'
    where ua.user_id = userid and ua.isactive is distinct from 'Y'
      and ua.city_id = any (array_remove(string_to_array(cityid, ','), '')::integer[]);
    insert into dbo.adm_user_area (city_id, user_id, isactive)
    select distinct c, userid, 'Y' from unnest(array_remove(string_to_array(cityid, ','), '')::integer[]) c
    where not exists (select 1 from dbo.adm_user_area ua where ua.user_id = userid and ua.city_id = c);
$$;

-- The geography filter: the cities that an area type and a list of area ids select, each with
-- the given user's hold on it.
-- The geography runs country -> zone -> state -> district -> territory -> city: a zone holds
-- states (cm_zone_state), a state districts (cm_district.state_id), a territory districts
-- (cm_territory_district), a district cities (cm_city.district_id).
-- AREATYPE names the level of the ids in AREAID (a comma-separated list of ids):
--   1 country, 2 zone, 3 state, 4 district, 5 territory, 6 city.
-- A city is selected when its ancestor at that level (its own id for 6) is in the list:
--   1 its state's country_id, 2 a zone that holds its state, 3 its district's state_id,
--   4 its district_id, 5 a territory that holds its district, 6 its city_id.
-- An empty list or another area type selects no city. Cities without a district, or whose
-- district has no state, belong to no area above the city.
-- The user's areas are the cities of the user's rows in adm_user_area with isactive = 'Y'
-- (one row a city); a procedure that scopes data to a user's areas keeps the rows whose city
-- is among them. Here each selected city carries that user's row: USER_AREA_ID (0 when the user
-- has no row for the city) and ISACTIVE ('Y' when the city is one of the user's areas, else 'N').
-- DATAFOR names the calling page. A page that names parties or dealers (PartyGroupDB) gets, in
-- place of the cities, the active dealers (parties) of the user's plant (any plant when the user
-- has none) whose default address is in a selected city, one row a dealer; every other page gets
-- each selected city once.
create function dbo.usp_getgeographybyareafiter(areatype integer, datafor text, areaid text, userid integer)
returns table (city_id integer, cityname text, district_id integer, districtname text, state_id integer,
               statename text, country_id integer, user_area_id integer, user_id integer, isactive text,
               partygrpdtl_id integer, partygrphdr_id integer, party_id integer, partyname text, partycode text)
language sql stable as $$
    with ids as (select unnest(array_remove(string_to_array(areaid, ','), '')::integer[]) as id),
         parties as (select d.dealer_id, d.dealername, d.dealercode, a.city_id from dbo.adm_dealer d
                     join dbo.adm_dealer_address a on a.dealer_id = d.dealer_id and a.is_default = 'Y'
                     where datafor ilike any (array['%party%', '%dealer%']) and d.isactive = 'Y'
                       and d.plant_id is not distinct from coalesce(
                           dbo.emp_userplant(userid), d.plant_id))
    select c.city_id, c.cityname, d.district_id, d.districtname, s.state_id, s.statename, s.country_id,
           coalesce(ua.user_area_id, 0), userid, case when ua.isactive = 'Y' then 'Y' else 'N' end,
           0, null::integer, p.dealer_id, p.dealername, p.dealercode
    from dbo.cm_city c
    left join dbo.cm_district d on d.district_id = c.district_id
    left join dbo.cm_state s on s.state_id = d.state_id
    left join lateral (select a.user_area_id, a.isactive from dbo.adm_user_area a
                       where a.city_id = c.city_id and a.user_id = userid
                       order by a.isactive = 'Y' desc, a.user_area_id limit 1) ua on true
    left join parties p on p.city_id = c.city_id
    where case areatype
        when 1 then s.country_id in (select id from ids)
        when 2 then exists (select 1 from dbo.cm_zone_state zs where zs.state_id = s.state_id and zs.zone_id in (select id from ids))
        when 3 then s.state_id in (select id from ids)
        when 4 then d.district_id in (select id from ids)
        when 5 then exists (select 1 from dbo.cm_territory_district td where td.district_id = d.district_id and td.territory_id in (select id from ids))
        when 6 then c.city_id in (select id from ids)
        else false end
      and (p.dealer_id is not null or not datafor ilike any (array['%party%', '%dealer%']))
    order by s.statename, d.districtname, c.cityname, p.dealername;
$$;
