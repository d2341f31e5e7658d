-- Procedures that TravelNormsDB calls.

-- Saves a travel norm from its header row, its component amounts and its travel modes. A new one (TRAVELNORMSID 0)
-- gets the code TN + its id in six digits (unless it has one); an existing one gets its rows replaced.
create function dbo.usp_travelnorms_insertupdate(travelnormshdr jsonb, travelnormsdtl jsonb, travelnormsmodemap jsonb, out travelnormno text)
language plpgsql as $$
declare h record; nid integer;
begin
    select * into h from jsonb_to_recordset(travelnormshdr) as t("TRAVELNORMSID" integer, "TRAVELNORMSCODE" text, "DESIGNATIONID" integer,
        "ISACTIVE" text, "CREATEDBY" text, "MODIFIEDBY" text) limit 1;
    nid := coalesce(h."TRAVELNORMSID", 0);
    if nid = 0 then
        insert into dbo.travelnorms_hdr (designationid, isactive, createdby, createddate) values (h."DESIGNATIONID", h."ISACTIVE", h."CREATEDBY", now())
        returning travelnormsid into nid;
        update dbo.travelnorms_hdr set travelnormscode = coalesce(nullif(h."TRAVELNORMSCODE", ''), 'TN' || lpad(nid::text, 6, '0')) where travelnormsid = nid;
    else
        update dbo.travelnorms_hdr set designationid = h."DESIGNATIONID", isactive = h."ISACTIVE", modifiedby = h."MODIFIEDBY", modifieddate = now()
        where travelnormsid = nid;
        delete from dbo.travelnorms_dtl where travelnormsid = nid;
        delete from dbo.travelnorms_modemap where travelnormsid = nid;
    end if;
    insert into dbo.travelnorms_dtl (travelnormsid, cityclassid, travelcompid, travelamount, createdby, createddate, modifiedby, modifieddate)
    select nid, t."CITYCLASSID", t."TRAVELCOMPID", t."TRAVELAMOUNT", t."CREATEDBY", now(), t."MODIFIEDBY", now()
    from jsonb_to_recordset(travelnormsdtl) as t("CITYCLASSID" integer, "TRAVELCOMPID" integer, "TRAVELAMOUNT" numeric, "CREATEDBY" text, "MODIFIEDBY" text);
    insert into dbo.travelnorms_modemap (travelnormsid, travelmodeid, createdby, createddate, modifiedby, modifieddate)
    select nid, t."TRAVELMODEID", t."CREATEDBY", now(), t."MODIFIEDBY", now()
    from jsonb_to_recordset(travelnormsmodemap) as t("TRAVELMODEID" integer, "CREATEDBY" text, "MODIFIEDBY" text);
    select travelnormscode into travelnormno from dbo.travelnorms_hdr where travelnormsid = nid;
end $$;

-- Deletes a travel norm with its component amounts and travel modes.
create function dbo.usp_delete_travelnorm(travelnormsid integer) returns void language sql as $$
    delete from dbo.travelnorms_dtl where travelnormsid = $1;
    delete from dbo.travelnorms_modemap where travelnormsid = $1;
    delete from dbo.travelnorms_hdr where travelnormsid = $1;
$$;
