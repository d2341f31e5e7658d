/*
 * Stores and queries pin-code records and serves a paged, searchable DataTables grid of them.
 * Writes and single lookups map between PinMaster and CM_PIN through the shared AutoMapper
 * instance, each inside its own UnitOfWork. GetPinList joins each pin to its city name.
 * GetAllPin_QuerableList builds on that list to count, search, sort and page entirely in memory,
 * and hands the counts back through ref parameters.
 */
using AutoMapper;
using BusinessObject;
using DataAccess.Generic;
using DataAccess.Interface;
using DataAccess.Model;
using DataTables.Mvc;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using Model = DataAccess.Model;

namespace DataAccess.Entities
{
    public class PinDB : IPinDB
    {
        static IMapper mapper = MapperSetting.Current.Setting;

        public void Insert(PinMaster pin)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                CM_PIN entity = mapper.Map<PinMaster, CM_PIN>(pin);
                uow.Repository<CM_PIN>().Insert(entity);
                uow.Save();
            }
        }

        public void Update(PinMaster pin)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                CM_PIN entity = mapper.Map<PinMaster, CM_PIN>(pin);
                uow.Repository<CM_PIN>().Update(entity);
                uow.Save();
            }
        }

        public PinMaster GetByPinId(int pin_id)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                CM_PIN entity = unitOfWork.Repository<Model.CM_PIN>().GetById(pin_id);
                return mapper.Map<CM_PIN, PinMaster>(entity);
            }
        }

        public List<PinMaster> GetAllPin()
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                List<CM_PIN> entities = unitOfWork.Repository<Model.CM_PIN>().GetAll().ToList();
                return mapper.Map<List<CM_PIN>, List<PinMaster>>(entities);
            }
        }

        public List<PinMaster> GetPinList()
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // This is an inner join, so a pin whose CITY_ID has no CM_CITY row is left out of
                // the list.
                var entities = (from pin in unitOfWork.Repository<Model.CM_PIN>().GetAll()
                                join city in unitOfWork.Repository<Model.CM_CITY>().GetAll() on pin.CITY_ID equals city.CITY_ID
                                select new { PinMaster = pin, CityName = city.CITYNAME }).ToList();
                List<PinMaster> pins = new List<PinMaster>();
                foreach (var item in entities)
                {
                    PinMaster pin = mapper.Map<CM_PIN, PinMaster>(item.PinMaster);
                    pin.CityName = item.CityName;
                    pins.Add(pin);
                }
                return pins;
            }
        }

        public bool IsPinCodeAllow(string pinCode, int pinId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Opposite sense to the EmployeeDB checks: true means no other pin uses this code.
                // If pin 3 holds "400001", ("400001", 3) gives true and ("400001", 0) gives false.
                var pinByPinCode = unitOfWork.Repository<CM_PIN>().GetAll().Where(m => m.PINCODE == pinCode && m.PIN_ID != pinId).FirstOrDefault();
                bool isAllow = true;
                if (pinByPinCode != null)
                {
                    isAllow = false;
                }
                return isAllow;
            }
        }

        public List<PinMaster> GetAllPinCodeByCityId(int cityId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Only pins with ISACTIVE exactly "Y" in the given city are returned.
                List<CM_PIN> entities = unitOfWork.Repository<Model.CM_PIN>().GetAll().Where(m=>m.ISACTIVE=="Y" && m.CITY_ID == cityId).ToList();
                return mapper.Map<List<CM_PIN>, List<PinMaster>>(entities);
            }
        }

        public List<PinMaster> GetAllPin_QuerableList(IDataTablesRequest requestModel, ref int filteredCount, ref int totalCount)
        {
            // Every joined pin is loaded into memory; search, sort and paging below all run on
            // that list, not in the database.
            List<PinMaster> pins = GetPinList();
            // totalCount is the unfiltered count, and filteredCount below is taken after the
            // search but before paging, as the DataTables grid needs both.
            totalCount = pins.Count();
            if (!string.IsNullOrEmpty(requestModel.Search.Value))
            {
                string filterby = requestModel.Search.Value.Trim();
                // Keeps a pin if any of the six text fields contains the trimmed search text; null
                // fields are skipped. string.Contains is ordinal, so "mum" does not match
                // "Mumbai".
                pins = pins.Where(p => new[] { p.PINCODE, p.PINDESC, p.LOCALITYCODE, p.LOCALITYNAME, p.CityName, p.ISACTIVE }.Any(c => c != null && c.Contains(filterby))).ToList();
            }
            filteredCount = pins.Count();
            string sortbycolumn = string.Empty;
            // Only sorted columns whose Data names a PinMaster property are used; a null Data
            // becomes "", which matches no property.
            foreach (var item in requestModel.Columns.GetSortedColumns().Where(c => typeof(PinMaster).GetProperty(c.Data ?? "") != null))
            {
                sortbycolumn += sortbycolumn != string.Empty ? "," : "";
                // Builds a Dynamic LINQ ordering such as "PINCODE asc,CityName desc", in the order
                // the grid gives the sorted columns.
                sortbycolumn += item.Data + (item.SortDirection == DataTables.Mvc.Column.OrderDirection.Ascendant ? " asc" : " desc");
            }
            // With no usable sort column, the list falls back to "PINCODE asc". It then skips
            // Start rows and takes Length rows for the requested page.
            return pins.AsQueryable().OrderBy(sortbycolumn == string.Empty ? "PINCODE asc" : sortbycolumn).Skip(requestModel.Start).Take(requestModel.Length).ToList();
        }
    }
}
