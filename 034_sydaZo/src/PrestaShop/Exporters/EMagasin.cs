/*
 * Turns rows of the local magasin table into PrestaShop warehouses. The SQL pieces it returns are
 * the selected columns, the FROM clause with its site join, the publication filter, the id column
 * and the last-modified expression. OnFillItem then copies each row into a Warehouse, whose
 * reference is "MAG POLARIS " plus the store number, and uses the shop's configured currency. When
 * the warehouse is being created, OnFillItem also picks an employee and creates an address on
 * PrestaShop first, then links both ids to the warehouse.
 */
using System;
using System.Collections.Generic;
using sydaZo.PrestaShop.Objects;
using RepCommon;

namespace sydaZo.PrestaShop.Exporters
{
	class EMagasin : PrestaShopExporter<Warehouse>
	{
		protected override string AlternativeRefNameOnPrestaShop
		{
			get
			{
				return "reference";
			}
		}

		public override string ExporterName
		{
			get
			{
				return "magasin";
			}
		}

		public override string MapLocalName
		{
			get
			{
				return "magasin";
			}
		}

		public override string GetAlternativeReferenceFor(Warehouse obj)
		{
			return String.Format("MAG POLARIS {0}", obj.Reference.Value);
		}

		public EMagasin(PrestaShopWebService webService) : base(webService, true)
        {
        }

		protected override Warehouse CreatePrestaShopObject()
        {
            return new Warehouse(WebService);
        }

		protected override IEnumerable<PrestaShopExporter<Warehouse>.SqlField> GetSqlFields()
		{
			// Each pair is an alias and a source column; the aliases are the keys that
			// GetStringData and GetNoData read below, so renaming one means renaming its lookups
			// too.
			var fields = new PrestaShopExporter<Warehouse>.SqlField[]{
				new PrestaShopExporter<Warehouse>.SqlField("s_no_magasin", "s.no_magasin"),
				new PrestaShopExporter<Warehouse>.SqlField("s_code_magasin", "s.code_magasin"),
				new PrestaShopExporter<Warehouse>.SqlField("s_nom", "s.nom"),
				new PrestaShopExporter<Warehouse>.SqlField("i_libelle", "i.libelle"),
				new PrestaShopExporter<Warehouse>.SqlField("s_adresse1", "s.adresse1"),
				new PrestaShopExporter<Warehouse>.SqlField("s_adresse2", "s.adresse2"),
				new PrestaShopExporter<Warehouse>.SqlField("s_ville", "s.ville"),
				new PrestaShopExporter<Warehouse>.SqlField("s_pays", "s.no_pays"),
				new PrestaShopExporter<Warehouse>.SqlField("s_no_monnaies", "s.no_monnaies"),
			};
			return fields;
		}

		protected override string GetSqlQueryFieldID()
		{
			return "s.no_magasin";
		}

		protected override string[] GetSqlQueryFieldLastModif()
		{
			string[] result = new string[] {
				"GREATEST(s.t_lastmodif, i.t_lastmodif)"
			};
			return result;
		}

		protected override string GetSqlFrom()
		{
			// LEFT JOIN keeps stores that have no si_magasin row for the configured site; their i
			// columns then come back null.
			return string.Format("magasin AS s LEFT JOIN si_magasin AS i ON (i.no_magasin = s.no_magasin AND i.no_si_site = {0})", WebService.Configuration.NoSite);
		}

		protected override string GetSqlWherePublished()
        {
			// Only stores not in quarantine and listed in the configured stock-store numbers are
			// exported.
			return string.Format("s.quarantaine = 0 AND s.no_magasin IN ({0})", StringSQL.GenerationIN(WebService.Configuration.NosMagasinStock));
        }

		protected override string GetAlternativeRefFor(PrestaShopExporter<Warehouse>.WorkData data)
        {
			// Builds the same "MAG POLARIS n" text that OnFillItem writes into Reference, from the
			// row's store number.
			return String.Format("MAG POLARIS {0}", GetStringData(data, "s_no_magasin", false));
        }

		protected override bool OnFillItem(Warehouse obj, PrestaShopExporter<Warehouse>.WorkData data)
		{
			obj.Reference.Value = String.Format("MAG POLARIS {0}", GetStringData(data, "s_no_magasin", false));
			// The middle part is FirstNotNull over the site label and the store name; for example
			// code A1, no label, name Centre, city Lyon gives "Magasin Polaris A1 : Centre -
			// Lyon".
			obj.Name.Value = String.Format("Magasin Polaris {0} : {1} - {2}", GetStringData(data, "s_code_magasin", false), FirstNotNull(GetStringData(data, "i_libelle", false), GetStringData(data, "s_nom", false)), GetStringData(data, "s_ville", false));
			obj.CurrencyID.Value = WebService.Configuration._SpecificConfig.ShopCurrencyID;
			// Employee and address are set only for a new warehouse, so an update leaves the
			// existing links as they are.
			if (obj.IsOnCreation)
			{
				Employee employee = new Employee(WebService);
				employee.ForEach(delegate ()
				{
					// The check means only the first employee visited is kept; later iterations
					// see a non-empty id and change nothing.
					if (obj.EmployeeID.IsEmpty || obj.EmployeeID.IsZero) obj.EmployeeID.Value = employee.ID;
				});
				Address address = new Address(WebService);
				address.Alias.Value = LoadResources.LoadPack.Translate("Adresse principale");
				address.Company.Value = GetStringData(data, "s_nom", false);
				address.FirstName.Value = "Inconnu";
				address.LastName.Value = "Inconnu";
				// An empty first address line becomes "inconnue"; the second line may stay empty.
				address.Address1.Value = ((GetStringData(data, "s_adresse1", false) == "") ? "inconnue" : GetStringData(data, "s_adresse1", false));
				address.Address2.Value = GetStringData(data, "s_adresse2", false);
				address.City.Value = ((GetStringData(data, "s_ville", false) == "") ? "inconnue" : GetStringData(data, "s_ville", false));
				// Converts the store's country number (s.no_pays) into a PrestaShop country id
				// through the country exporter.
				address.CountryID.Value = WebService.PaysExporter.AssureExistsOnPrestashopFor(GetNoData(data, "s_pays"));
				// The address must be created on the shop before the warehouse, because the
				// warehouse stores the id that Create returns.
				obj.AddressID.Value = address.Create();
			}
			return true;
		}
	}
}
