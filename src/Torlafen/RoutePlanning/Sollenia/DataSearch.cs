/*
 * Static lookups that match text read from an import (department codes, seller names, foreign IDs)
 * against the Torlafen caches and a loaded contractor list. Refresh must run first. It fills the
 * contractor list and refreshes the worker, measure-object, area and area-tag caches that the
 * other lookups read. Each lookup returns null when its cache or list is missing or nothing
 * matches. MakeForeignID builds the packed key that FindContractor compares with each contractor's
 * foreign ID.
 */
using System;
using System.Collections.Generic;

using Torlafen.Kernel;

using System.Windows.Forms;
using Torlafen.DataTypes;
using Torlafen.MapControl;

namespace Torlafen.RoutePlanning.Sollenia
{
	using CardFiles = Torlafen.DataTypes.CardFiles;
	/// <summary>
	/// Wyszukiwanie wykonawcy i kontrahenta w systemie Torlafen
	/// </summary>
	static class DataSearch
	{
		/// <summary>
		/// Contractor list loaded by Refresh; stays null until a load succeeds, and FindContractor
		/// then finds nothing.
		/// </summary>
		private static List<BaseContractor> mContractors;

		/// <summary>
		/// Odśwież dane
		/// </summary>
		public static bool Refresh()
		{
			mContractors = BaseContractor.LoadList();
			// A failed load returns false before any cache is refreshed.
			if (mContractors == null)
				return false;

			AGS.CacheMgr.RefreshCache(CardFiles.Workers);
			// Czynności handlowca
			AGS.CacheMgr.RefreshCache(CardFiles.MeasureObjects);
			// Obszary wykonawców muszą być w pamięci, ponieważ będziemy je zapisywać
			AGS.CacheMgr.RefreshCache(CardFiles.Areas);
			// Cache znaczników
			AGS.CacheMgr.RefreshCache(CardFiles.AreaTags);

			return true;
		}

		public static int? GetTag(string depart)
		{
			AreaTagsCache cache = AGS.CacheMgr.GetCache(CardFiles.AreaTags) as AreaTagsCache;
			if (cache == null) return null;

			foreach (AreaTagsObj t in cache.Items)
			{
				// Case-sensitive exact name match; the first matching tag wins.
				if (t.Name == depart) return t.Index;
			}

			return null;
		}

		public static int? GetWorkerID(string seller)
		{
			int? res = null;
			// Empty entries are dropped, so "Jan  Nowak" still gives two words, but a seller with
			// one or three words gets null.
			string[] tab = seller.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if(tab.Length != 2) return res;

			WorkersCache cache = AGS.CacheMgr.GetCache(CardFiles.Workers) as WorkersCache;
			if (cache == null) return res;

			foreach (WorkerCacheObj work in cache.Items)
			{
				// The first word is taken as first name and the second as last name, compared
				// case-insensitively; the first matching worker wins.
				if (work.Name.Equals(tab[0], StringComparison.CurrentCultureIgnoreCase) && work.LastName.Equals(tab[1], StringComparison.CurrentCultureIgnoreCase))
				{
					res = work.Index;
					break;
				}
			}

			return res;
		}

		public static AreaObj GetWorkerArea(string seller)
		{
			AreaObj res = null;
			string[] tab = seller.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (tab.Length != 2) return res;

			AreaCache cache = AGS.CacheMgr.GetCache(CardFiles.Areas) as AreaCache;
			if (cache == null) return res;

			foreach (AreaObj area in cache.Items)
			{
				string found = area.Name.ToLower();				
				// Both words only need to appear somewhere in the lower-cased area name, in any
				// order; the first such area is returned.
				if (found.Contains(tab[0].ToLower()) && found.Contains(tab[1].ToLower()))
				{
					res = area;
					break;
				}
			}

			return res;
		}

		public static int? GetMeasureObjectID(int? idWorker)
		{
			int? res = null;
			if (!idWorker.HasValue) return res;

			MeasureObjectsCache cache = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;
			if (cache == null) return res;

			foreach (MeasureObjectObj work in cache.Items)
			{
				// A worker matches as either carer or driver; the first measure object found is
				// used.
				if (work.IdCarer == idWorker.Value || work.IdDriver == idWorker.Value)
				{
					res = work.Index;
					break;
				}
			}

			return res;
		}

		/// <summary>
		/// Stwórz Foreign ID
		/// </summary>
		/// <param name="depart"></param>
		/// <param name="foreignId"></param>
		public static long MakeForeignID(string depart, string foreignId)
		{
			// Returns 0 for a non-numeric or non-positive ID. Otherwise the upper-cased first four
			// department characters go into the high 32 bits, one low byte each. For example "ab"
			// and "17" give 0x4142, shifted left 32, plus 17.
			long res = 0;
			int ints;
			if (!int.TryParse(foreignId, out ints))
				return res;

			if (ints <= 0) return res;

			depart = depart.ToUpper();
			if (depart.Length > 4) depart = depart.Substring(0, 4);

			int ch = 0;
			for (int i = 0; i < depart.Length; i++)
			{
				ch <<= 8;
				ch += (byte)depart[i];
			}

			res = ch;
			res <<= 32;
			res += ints;

			return res;
		}

		public static Contractor FindContractor(long idForeign)
		{
			if (mContractors == null) return null;

			// Contractors whose IdClientForeignDB is not set never match.
			BaseContractor source = mContractors.Find(src => (src.IdClientForeignDB == idForeign).IsTrue);
			if (source == null) return null;

			Contractor res = new Contractor();
			res.City = source.City;
			res.ContrID = source.IdContractor.Value;
			res.ForeignID = idForeign;
			res.Name = source.NameP2;
			res.ShortName = source.NameP1;
			res.Street = source.StreetAdr;
			res.PostCode = source.PostCode;

			// Only the contractor's first area is resolved, through the area cache; ContrArea
			// stays null if that cache is missing.
			if (source.AreasLst.Count > 0)
			{
				MapControl.BaseArea area = source.AreasLst[0];
				AreaCache cache = AGS.CacheMgr.GetCache(CardFiles.Areas) as AreaCache;
				if(cache != null)
					res.ContrArea = cache.TryGetItem(area.IdArea.Value);
			}

			return res;
		}

		public static int GetInt(string val)
		{
			// Empty or null gives 0 and unparsable text gives -1, so callers can tell the two
			// apart.
			if (string.IsNullOrEmpty(val))
				return 0;
			if(!int.TryParse(val, out int res))
				res = -1;

			return res;
		}
	}
}
