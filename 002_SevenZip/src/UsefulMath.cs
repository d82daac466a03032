/*
 * Static helpers used across the game. They cover colour conversion, percentages, random chance
 * and hex strings. They also cover geometry on the horizontal plane, formatting of millisecond
 * times, and mapping screen positions to a logical resolution 640 units high.
 */
using UnityEngine;

public class UsefulMath{
	public UsefulMath(){
		
	}
	
	/// <summary>
	/// Each component is divided by 255 and alpha defaults to opaque, so (255, 128, 0) becomes
	/// about (1, 0.502, 0, 1).
	/// </summary>
	public static Color color256(float r,float g,float b,float a = 255){
		return new Color(r / 255 , g / 255 , b / 255 , a / 255);
	}
	
	public static Color getColorByFactor(Color pOriginalColor, float pRatio){
		Color rColor = Color.black;		// 随便搞个颜色代表异常

		return rColor;
	}

	/// <summary>
	/// The result is truncated, so 1 of 3 gives 33; a non-positive total or a negative count gives
	/// 0.
	/// </summary>
	public static int countPercent(double num , double totalNum){
		if(totalNum <= 0 || num < 0 ){
			return 0;
		}
		return (int)(num / totalNum * 100);
	}
	
	public static float countPercentFloat(double num , double totalNum){
		if(totalNum <= 0 || num < 0 ){
			return 0;
		}
		return (float)(num / totalNum * 100);
	}
	
	/// <summary>
	/// Random.Range with ints excludes the upper bound, so values run 0 to 99999; a chance of 0.25
	/// makes 25000 of them true, giving a resolution of 1/100000.
	/// </summary>
	public static bool guessWithChance(float pChance){
		if(pChance <= 0){
			return false;
		}
		if(pChance >= 1){
			return true;
		}
		int t_resultTotal = 100000;
		int t_getNumber = Random.Range(0,t_resultTotal);
		if(t_getNumber < (int)(t_resultTotal * pChance)){
			return true;
		}else{
			return false;
		}
	}
	
	 /// <summary>
	 /// Each byte becomes two uppercase hex digits, so {0x0A, 0xFF} gives "0AFF"; null gives an
	 /// empty string.
	 /// </summary>
	 public static string byteToHexStr(byte[] bytes)  
     {   
         string returnStr = string.Empty; 
 	 	
         if (bytes != null)   
         {   
             for (int i = 0; i < bytes.Length; i++)   
             {   
                 returnStr += bytes[i].ToString("X2");   
             }   
         }   
         return returnStr;   
     } 
	 
  	public static float angleAroundAxis (Vector3 v1, Vector3 v2, Vector3 axis) {
      	// Project A and B onto the plane orthogonal target axis
		v1 = v1 - (Vector3.Project(v1, axis) );
      	// Vector3.Angle gives 0 to 180 degrees; the sign is positive only when the cross product
      	// of the projected vectors points along the axis, and parallel vectors get -1.
      	v2 = v2 - (Vector3.Project(v2, axis) );
      
      	// Find (positive) angle between A and B
      	float angle = Vector3.Angle (v1, v2);
      
      	// Return angle multiplied with 1 or -1
      	return angle * (Vector3.Dot(axis, Vector3.Cross(v1, v2)) > 0 ? 1 : -1);
  	}
	/// <summary>
	/// 平面和射线的交点
	/// </summary>
	/// <param name="plane"></param>
	/// <param name="ray"></param>
	public static Vector3 planeRayIntersection(Plane plane,Ray ray) {
		float dist = 0.0f;
		plane.Raycast(ray, out dist);
		return ray.GetPoint(dist);
	}
	
	public static Vector3 screenPointToWorldPointOnPlane(Vector3 screenPoint, Plane plane, Camera camera) {
		// Set up a ray corresponding to the screen position
		Ray ray = camera.ScreenPointToRay(screenPoint);
 
		// Find out where the ray intersects with the plane
		return planeRayIntersection(plane, ray);
	}
	
	/// <summary>
	/// 将角度约束在max和min之间
	/// </summary>
	/// <returns>The angle.</returns>
	/// <param name="angle">Angle.</param>
	/// <param name="min">Minimum.</param>
	/// <param name="max">Max.</param>
	public static float clampAngle (float angle, float min, float max) {
		// Only one wrap is applied before clamping, for example -400 becomes -40.
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
	
		return Mathf.Clamp (angle, min, max);
	}
	
	/// <summary>
	/// 计算点到线段的距离 
	/// </summary>
	/// <returns>距离</returns>
	/// <param name="point">目标点.</param>
	/// <param name="lineStart">线段起点</param>
	/// <param name="lineEnd">线段终点</param>
	public static float distanceFromPointToLine(Vector3 point,Vector3 lineStart,Vector3 lineEnd){
		// The segment is treated as an infinite line: the distance from the end to the point times
		// the sine of the angle around the up axis. With start (0,0,0), end (10,0,0) and point
		// (5,0,3), the distance is about 5.831, the sine about 0.5145, and the result 3.
		Vector3 vec1 = point - lineEnd; 
		Vector3 vec2 = lineEnd - lineStart;
		float angle = Mathf.Abs(angleAroundAxis(vec1,vec2,Vector3.up));
				
		float dist = Vector3.Distance(lineEnd,point);
		float dist1 = dist * Mathf.Sin(angle * Mathf.PI / 180);
		
		return Mathf.Abs(dist1);
	}
	
	/// <summary>
	/// 计算点到线段的距离 
	/// </summary>
	/// <returns>距离</returns>
	/// <param name="point">目标点.</param>
	/// <param name="lineStart">线段起点</param>
	/// <param name="lineEnd">线段终点</param>
	/// <param name="angle">夹角</param>
	public static float distanceFromPointToLine(Vector3 point,Vector3 lineStart,Vector3 lineEnd,out float angle){
		// Same as the overload above, also returning the unsigned angle in degrees.
		Vector3 vec1 = point - lineEnd; 
		Vector3 vec2 = lineEnd - lineStart;
		angle = Mathf.Abs(angleAroundAxis(vec1,vec2,Vector3.up));
				
		float dist = Vector3.Distance(lineEnd,point);
		float dist1 = dist * Mathf.Sin(angle * Mathf.PI / 180);
		
		return Mathf.Abs(dist1);
	}

	/// <summary>
	/// 计算线段与圆的交点 
	/// </summary>
	/// <returns>交点</returns>
	/// <param name="p1">线段起点.</param>
	/// <param name="p2">线段终点.</param>
	/// <param name="center">圆心</param>
	/// <param name="radius">半径</param>
	public static Vector3 intersectionOfLineAndCircle(Vector3 p1,Vector3 p2,Vector3 center,float radius){
		// 忽略Y向量
		p1.y = 0;
		// All inputs are flattened onto the XZ plane, so the result always has y 0.
		p2.y = 0;
		center.y = 0;
		// A negative radius, a circle behind p1, a line that misses, or a circle past p2 all
		// return p2 unchanged.
		if(radius < 0){
			return p2;
		}
		Vector3 pLine = p2 - p1;
		Vector3 pCenter = center - p1;
		if(Vector3.Dot(pLine,pCenter) <= 0){
			return p2;		// 两向量夹角大于90度，那么直线方向上不可能有交点
		}
		
		Vector3 proj_pl = Vector3.Project(pCenter , pLine);				// pCenter向量在pLine向量上的投影
		Vector3 vectotCenter = pCenter - proj_pl;						// 垂直线上的向量
		if(vectotCenter.magnitude >= radius){
			return p2;						// 垂直线上的向量的长度超出半径，不可能有交点
		}
		float proj2 = Mathf.Sqrt(radius * radius - vectotCenter.sqrMagnitude);
		// This yields the first crossing seen from p1: p1 (0,0,0), p2 (10,0,0), centre (5,0,0) and
		// radius 2 give a projection of 5, a half chord of 2, and the point (3,0,0).
		Vector3 newPos = proj_pl * (1 - proj2 / proj_pl.magnitude);
		if(newPos.magnitude > pLine.magnitude){
			return p2;					// 直线不跨越圆
		}
		Vector3 pn = p1 + newPos;
		return pn;
	}
	
	/// <summary>
	/// 计算点到圆心的交点 ,target距离小于半径时，返回的是target当前位置的，key为0
	/// </summary>
	/// <returns>交点.</returns>
	/// <param name="target">目标点.</param>
	/// <param name="center">圆心.</param>
	/// <param name="radius">半径.</param>
	public static bool intersectionOfPointAndCircle(Vector3 p1,Vector3 center,float radius,out Vector3 pf){
		// A point inside the circle is pushed out to its edge along the line from the centre; a
		// point exactly at the centre normalises to zero and lands on the centre.
		p1.y = 0;
		center.y = 0;
		if(Vector3.Distance(p1,center) >= radius){
			pf = p1;
			return false;
		}else{
			Vector3 normal = (p1 - center).normalized;
			pf = center + normal * radius;
			return true;
		}
	}
	
	/// <summary>
	/// 比较两个点相对于一个基准点在某个方向上的关系
	/// </summary>
	/// <returns>大于0，则v1更靠近基准点；否则</returns>
	/// <param name="target">基准点.</param>
	/// <param name="p1">第一个点.</param>
	/// <param name="p2">第二个点.</param>
	public static float compareOnVector(Vector3 pV1,Vector3 pV2,Vector3 pReference){
		// The dot product is positive when pV1 lies further along pReference than pV2, and zero
		// when their difference is perpendicular to it.
		Vector3 vd = pV1 - pV2;
		float d = Vector3.Dot(vd,pReference);
		return d;
	}
	
	/// <summary>
	/// The input is in milliseconds and each count is a truncated total, not a component: 90000000
	/// gives 1 day or 25 hours.
	/// </summary>
	public static int getDayCount(long t){
		long tDay = t / (1000 * 24 * 3600);
		return (int)tDay;
	}
	
	public static int getHourCount(long t){
		long tHour = t / (1000 * 3600);
		return (int)tHour;
	}
	
	public static int getMinuteCount(long t){
		long tMinute = t / (1000 * 60);
		return (int)tMinute;
	}
	
	public static int getSecondCount(long t){
		long tSecond = t / (1000);
		return (int)tSecond;
	}
	
	static public string getTime(long t)
	{
		if (t <= 0)
		{
			return "00:00:00";
		}
		// Hours are not wrapped at 24, so 3723000 gives "01:02:03" and 90000000 gives "25:00:00".
		long tHour = t / (1000 * 3600);
        long tMinute = (t - tHour * 3600 * 1000) / (1000 * 60);
        long tSecond = (t - tHour * 3600 * 1000 - tMinute * 60 * 1000) / 1000;
		return string.Format("{0:00}:{1:00}:{2:00}",tHour, tMinute, tSecond);
	}
	static public string getMinuteTime(long t)
	{
		if (t <= 0)
		{
			return "00:00";
		}
        // Minutes are not wrapped at 60, so 125000 gives "02:05".
        long tMinute = t / (60 * 1000);
        long tSecond = (t - tMinute * 60 * 1000) / 1000;
		return string.Format("{0:00}:{1:00}",tMinute, tSecond);
	}

	/*-------------------分辨率适配方法------------------*/
	// 根据当前的分辨率，将物体的位置进行重新归算到逻辑分辨率下面
	public static Vector3 recountOnScreen(Vector3 pOldPos){
		Vector3 vs = Vector3.zero;
		// On a 1920 by 1080 screen the logical width is about 1137.78, so x 960 maps to about
		// 568.9.
		vs.x = pOldPos.x * (getRealWidth() / Screen.width);
		vs.y = pOldPos.y * (getRealHeight() / Screen.height);
		return vs;
	}
	
	public static float getSplitRatio(){
            return 1;
	}
	
	public static float getRealHeight(){
		return 640;
	}
	
	public static float getRealWidth(){
		float width = getRealHeight() * getRealAspect();
		return width;
	}
	
	public static float getRealAspect(){
		float screenAspect = ((float)Screen.width)/Screen.height;
		// getSplitRatio returns 1, so any screen wider than tall uses 16:9 and the rest use 3:2.
		float realAspect = (screenAspect > getSplitRatio()) ? 16.0f / 9 : 3.0f / 2;
		return realAspect;
	}
}
