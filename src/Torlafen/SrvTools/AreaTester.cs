using System;
using Torlafen.DataTypes;

namespace Torlafen.SrvTools
{
	#region AreaPoint
	///-------------------------------------------------------------------------------
	/// <summary>	A area point. </summary>
	///-------------------------------------------------------------------------------
	public class AreaPoint
	{
		public double Latitude;
		public double Longitude;

		public AreaPoint()
		{
		}

		public AreaPoint(double lat, double lon)
		{
			Latitude = lat;
			Longitude = lon;
		}
	}
	#endregion

	///-------------------------------------------------------------------------------
	/// <summary>	An area tester. </summary>
	///-------------------------------------------------------------------------------
	public static class AreaTester
	{
		#region InArea
		/// <summary>
		/// Unknown area types are never inside.
		/// </summary>
		public static bool InArea(ClientArea area, double latitude, double longitude)
		{
			switch (area.AreaType)
			{
				case AreaTypes.Circle:
					return InCircleArea(area, latitude, longitude);
				case AreaTypes.Polygon:
					return InPolygonArea(area, latitude, longitude);
				case AreaTypes.Line:
					return InLineArea(area, latitude, longitude);
				default:
					return false;
			}
		}
		#endregion
		#region InPolygonArea

		///-------------------------------------------------------------------------------
		 /// <summary>	An area tester. </summary>
		/// <param name="area">		The area. </param>
		/// <param name="latitude">	The latitude. </param>
		/// <param name="longitude">	The longitude. </param>
		/// <returns>	true if it succeeds, false if it fails. </returns>
		///-------------------------------------------------------------------------------
		public static bool InPolygonArea(ClientArea area, double latitude, double longitude)
		{
			// Ray-casting test: counts edges crossing the point's latitude on one side; an odd
			// count means inside. Fewer than three points is never inside.
			if (area.Points.Count < 3)
				return false;
			var pt1 = 0;
			var ct = 0;
			for (int i = 0; i < area.Points.Count; i++)
			{
				pt1 = i + 1;
				if (pt1 == area.Points.Count)
					pt1 = 0;
				var ap1 = area.Points[i];
				var ap2 = area.Points[pt1];
				// Half-open comparison so a vertex on the crossing line is counted once.
				if ((latitude >= ap1.Latitude && latitude < ap2.Latitude) || (latitude < ap1.Latitude && latitude >= ap2.Latitude))
				{
					if (DetPts(ap1, ap2, latitude, longitude) > 0)
					{
						ct++;
					}
				}
			}
			return (ct % 2) != 0;
		}
		#endregion

		/// <summary>
		/// Determinant of the edge and the point, with the edge ordered by rising latitude so its
		/// sign always tells the same side.
		/// </summary>
		private static double DetPts(AreaPoint pt1, AreaPoint pt2, double latitude, double longitude)
		{
			if (pt1.Latitude > pt2.Latitude)
				return pt2.Latitude * pt1.Longitude + pt1.Latitude * longitude + latitude * pt2.Longitude
					- latitude * pt1.Longitude - pt2.Latitude * longitude - pt1.Latitude * pt2.Longitude;
			else
				return pt1.Latitude * pt2.Longitude + pt2.Latitude * longitude + latitude * pt1.Longitude
					- latitude * pt2.Longitude - pt1.Latitude * longitude - pt2.Latitude * pt1.Longitude;
		}
		#region InCircleArea

		///-------------------------------------------------------------------------------
		 /// <summary>	An area tester. </summary>
		/// <param name="area">		The area. </param>
		/// <param name="latitude">	The latitude. </param>
		/// <param name="longitude">	The longitude. </param>
		/// <returns>	true if it succeeds, false if it fails. </returns>
		///-------------------------------------------------------------------------------
		public static bool InCircleArea(ClientArea area, double latitude, double longitude)
		{
			// A circle is stored as its centre and one point on its edge; the distance between
			// them is the radius.
			if (!(area.Points.Count == 2))
				return false;
			var centre = area.Points[0];
			var ap = area.Points[1];
			var rad = PointsDistance(centre, ap.Latitude, ap.Longitude);
			var distCurPt = PointsDistance(centre, latitude, longitude);
			return distCurPt < rad;
		}
		/// <summary>
		/// Great-circle distance in km by the spherical law of cosines: the angle in degrees times
		/// 111.12 km per degree. Rounding can push b past 1, making Acos NaN.
		/// </summary>
		private static double PointsDistance(AreaPoint center, double latitude, double longitude)
		{
			const double KRad = 0.017453292519943295;
			var lat1 = center.Latitude * KRad;
			var lat2 = latitude * KRad;
			var dlon = (center.Longitude - longitude) * KRad;
			var b = Math.Sin(lat1) * Math.Sin(lat2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Cos(dlon);
			var temp = Math.Acos(b);
			return temp * (180 / Math.PI) * 111.12;
		}
		#endregion
		#region InLineArea

		///-------------------------------------------------------------------------------
		 /// <summary>	An area tester. </summary>
		/// <param name="area">		The area. </param>
		/// <param name="latitude">	The latitude. </param>
		/// <param name="longitude">	The longitude. </param>
		/// <returns>	true if it succeeds, false if it fails. </returns>
		///-------------------------------------------------------------------------------
		public static bool InLineArea(ClientArea area, double latitude, double longitude)
		{
			if (area.Points.Count < 2)
				return false;
			//Вычисление первоначальных параметров
			//вычислить дистанцию между двумя точками
			var pt1 = 0;
			for (int i = 0; i < area.Points.Count; i++)
			{
				pt1 = i + 1;
				if (pt1 == area.Points.Count)
					break;
				var ap1 = area.Points[i];
				var ap2 = area.Points[pt1];
				// Near either end of the segment counts as inside.
				var dist = PointsDistance(ap1, latitude, longitude) * 1000;
				if (dist <= area.Tolerance)
					return true;
				dist = PointsDistance(ap2, latitude, longitude) * 1000;
				if (dist <= area.Tolerance)
					return true;
				if (NearSegment(ap1, ap2, area.Tolerance, latitude, longitude))
					return true;
			}
			return false;
		}
		#endregion
		#region NearSegment

		///-------------------------------------------------------------------------------
		 /// <summary>	An area tester. </summary>
		/// <param name="pt1">		   	The first segment point. </param>
		/// <param name="pt2">		   	The second segment point. </param>
		/// <param name="tolerance">  	(in meters) distance from center of area to given point. </param>
		/// <param name="latitude">	   	The latitude. </param>
		/// <param name="longitude">   	The longitude. </param>
		/// <returns>	true if it succeeds, false if it fails. </returns>
		///-------------------------------------------------------------------------------
		private static bool NearSegment(AreaPoint pt1, AreaPoint pt2, double tolerance, double latitude, double longitude)
		{
			// Общее уравнение прямой проходящей через эти две точки 
			//	( y1 - y2 )*x   + ( x2 - x1 )*y + x1y2 - x2y1 = 0
			// Координаты полученной точки подставляются в функцию, либо -1 либо 1 
			//результат проверяем на меньший (-1) 
			//Проверка упирается не в диаметр дуги с дистанцией для прохождения
			//а  в прямоугольник со сторонами равными (D+2*H)
			double A = -(pt2.Longitude - pt1.Longitude);
			double B = pt2.Latitude - pt1.Latitude;
			double C = pt1.Latitude * pt2.Longitude - pt2.Latitude * pt1.Longitude;
			var res = A * latitude + B * longitude + C;
			var lenAB = Math.Sqrt(A * A + B * B);
			res = Math.Abs(res) / lenAB * 111.12 * 1000;
			//используем константу т.к. здесь результат в градусах надо делить
			//на 222.24 но если использовать диаметр дуги Землю то для 
			//следующей точки достигается нулевой результат (точка лежит на прямой)
			//В этом случае не проверяется расстояние между точкой и сторонами прямоугольника
			if (double.IsNaN(res) || (res > tolerance))
				return false;

			// Находим величину дистанции между перпендикуляром и точкой 
			// Находим уравнение проходящее через середину прямой и перпендикуляр  
			// к ней - Ax + By + C = 0	 = (y2 - y1)*x + (x1 - x2)*y + x2y1 - x1y2 = 0 
			// + Делаем в функцию подставляем координаты точки, которые хотим узнать  
			double k = (pt2.Longitude - pt1.Longitude) / (pt2.Latitude - pt1.Latitude);
			double c0 = (pt1.Latitude + pt2.Latitude) / 2;
			double d0 = (pt1.Longitude + pt2.Longitude) / 2;
			A = 1 / k;
			B = 1;
			C = -d0 - A * c0;
			res = A * latitude + B * longitude + C;
			lenAB = Math.Sqrt(A * A + B * B);
			res = Math.Abs(res) / lenAB * 111.12;
			lenAB = Math.Sqrt(Math.Pow(pt2.Latitude - pt1.Latitude, 2) + Math.Pow(pt2.Longitude - pt1.Longitude, 2));
			// Inside only if the projection lies within half the segment length of its midpoint.
			if (double.IsNaN(res) || res > lenAB * 111.12 / 2)
				return false;
			return true;
		}
		#endregion
	}
}
