-- Procedures that PartyGroupDB calls.

-- The cities of the chosen areas, each with the dealers (parties) of the user's plant whose default address is
-- there (any plant when the user has none). areatype: 1 country, 2 zone, 3 territory, 4 state, 5 district,
-- 6 city; areaid: comma-separated ids. A page whose datafor names parties or dealers gets only the cities that
-- have dealers, one row a dealer; any other page (a user's areas) gets every city once, with the user's own
-- area row where there is one. Also called by UserAreaDB.
create function dbo.usp_getgeographybyareafiter(areatype integer, datafor text, areaid text, userid integer)
returns table (partygrpdtl_id integer, partygrphdr_id integer, party_id integer, partyname text, partycode text,
               city_id integer, cityname text, user_area_id integer, user_id integer, isactive text)
language sql stable as $$
    with ids as (select nullif(trim(x), '')::integer as id from unnest(string_to_array(areaid, ',')) x),
         plant as (select coalesce(e.plant_id, ud.plant_id) as plant_id from dbo.adm_user u
                   left join dbo.cm_emp e on e.emp_id = u.emp_id
                   left join dbo.adm_dealer ud on ud.dealer_id = u.dealer_id
                   where u.user_id = userid),
         cities as (select c.city_id, c.cityname from dbo.cm_city c
                    join dbo.cm_district di on di.district_id = c.district_id
                    join dbo.cm_state s on s.state_id = di.state_id
                    where case areatype
                        when 1 then s.country_id in (select id from ids)
                        when 2 then s.state_id in (select z.state_id from dbo.cm_zone_state z where z.zone_id in (select id from ids))
                        when 3 then di.district_id in (select t.district_id from dbo.cm_territory_district t where t.territory_id in (select id from ids))
                        when 4 then s.state_id in (select id from ids)
                        when 5 then di.district_id in (select id from ids)
                        when 6 then c.city_id in (select id from ids)
                        else false end),
         parties as (select d.dealer_id, d.dealername, d.dealercode, a.city_id from dbo.adm_dealer d
                     join dbo.adm_dealer_address a on a.dealer_id = d.dealer_id and a.is_default = 'Y'
                     where d.isactive = 'Y' and (d.plant_id = (select plant_id from plant) or (select plant_id from plant) is null))
    select 0, null::integer, p.dealer_id, p.dealername, p.dealercode, c.city_id, c.cityname,
           coalesce(ua.user_area_id, 0), userid, coalesce(ua.isactive, 'Y')
    from cities c
    left join parties p on p.city_id = c.city_id and (datafor ilike '%party%' or datafor ilike '%dealer%')
    left join dbo.adm_user_area ua on ua.city_id = c.city_id and ua.user_id = userid
    where p.dealer_id is not null or not (datafor ilike '%party%' or datafor ilike '%dealer%')
    order by c.cityname, p.dealername;
$$;
