-- Procedures that TravelModeDB calls.

-- The active approval mappings of designations.
create function dbo.usp_approveldesignationmappinglist() returns setof dbo.travel_approval_hdr language sql stable as $$
    select * from dbo.travel_approval_hdr where isactive = 'Y' order by tvlapprovalid;
$$;
