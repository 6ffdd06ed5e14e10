// TEMPORARY placeholder so the build runs; the catalogue helper replaces this whole file.
using System.Collections.Generic;
namespace Dalnolor {
public class FilterHandler : UnityEngine.MonoBehaviour {
 public static FilterHandler Instance { get { return UnityEngine.Object.FindObjectOfType<FilterHandler>(); } } public Dictionary<double, SearchStoreInfo> searchStoreDict; public List<Stair> unfilteredStairs, filteredStairs; public Stair finalStair; public Enums.FamilyType CurrentSelectedFamily {get;set;}
 public List<Stair> LoadStairFromFamily(Enums.FamilyType f) => null; public void SetFinalStair(int i, Enums.FamilyType f){}
 public void FilterStairs(Enums.StairType t, double a, double b, double c, double d, double e){}
 public void FilterClassic(bool r, Enums.StairType t, double a, double b, double c, double d, double e){}
 public void FilterStairsUShape(Enums.StairType t, double a, double b, double c, double d, double e, double f, double g){}
 public void FilterStairsSpiral(double a, double b, double c){}
 public void FilterStairsSpiralExterior(double a, double b, double c){}
 public void FilterStairsExteriorSimple(Enums.StairType t, double a, double b, double c, double d, double e){}
 public void FilterStairsExteriorTurnanta(Enums.StairType t, double a, double b, double c, double d, double e){}
}}
