/// <summary>
/// Searches for the smallest unit count whose built result passes the coefficient, pressure-drop
/// and area checks, then records whether the design is saturated and which limit stopped it.
/// FindSuitableSystem steps the count upward from start, builds each candidate with
/// CalculationFactory.BuildResult and tests it with CheckSystem, while TryComputeArea derives a
/// required area from material height and diameter. CheckSystem writes Sequence and FlowArea into
/// the stream, and TryComputeArea reads FlowArea back, so its answer depends on a check having run
/// first. Both spec.Count and the returned stream are changed along the way.
/// </summary>
public static class SystemSizer
{
static SystemSizer()
{
// Runs once, before the first use of any member of this class.
CachedAssemblyResolver.RegisterResolver();
}
public static ProcessStream
FindSuitableSystem(ExchangerSpecification spec, int start, int step)
{
// Starts one step back so that the first pass of the loop tests start itself; start 4 with step 2
// tries 4, 6, 8 and so on.
int count = start - step;
// Stays true unless the area cut-off or the message-matched exception is hit, and together with
// the final status it decides IsSaturated.
bool saturated=true;
LimitCondition limit=null;
ProcessStream result=null;
bool passed=false;
// The loop ends only when the check passes, the area exceeds MaxArea, the exception matching
// string 93544 is thrown, or, with the area check skipped, the overall coefficient is negative or
// not finite (no count passes then). Any other exception is swallowed, and the next count is tried.
do
{
count += step;
// The candidate area is the count times the area of one unit, so 6 units of 2.5 gives 15.
Measurements.Area area =
(double)count*(Measurements.Measurement<Measurements.AreaType,Measurements.Area>)spec.Geometry.UnitArea;
if(!spec.Header.SkipAreaCheck &&
(Measurements.Measurement<Measurements.AreaType,Measurements.Area>)area>
(Measurements.Measurement<Measurements.AreaType,Measurements.Area>)
spec.Material.MaxArea)
{
saturated=false;
limit=new LimitCondition(LimitKind.Area,(int)spec.Geometry.Length.Convert(
Measurements.LengthType.Inch),(int)spec.Geometry.Diameter.Convert(
Measurements.LengthType.Inch),spec.Header.OverrideDuty);
// A break on the first pass has no built result yet, so an empty stream is returned to carry the
// limit.
if(result==null)
result=new ProcessStream();
break;
}
// spec.Count must be set before CheckSystem runs, because CheckSystem copies it into
// stream.Sequence.
spec.Count=count;
result=CalculationFactory.BuildResult(spec,count);
// With the area check off, a negative, infinite or NaN coefficient ends the search, and NaN fails
// the >= test.
if(spec.Header.SkipAreaCheck&&!(result.OverallCoefficient.Value>=0d&&!double.IsInfinity(result.OverallCoefficient.Value)))
break;
try
{
passed=CheckSystem(spec,result)==0;
}
catch(System.Exception ex)
{
if(ex.Message==StringTable.GetString(93544))
{
result.IsSaturated=false;
break;
}
}
}
while(!passed);
Measurements.Area required=new Measurements.Area();
// The last CheckSystem call left FlowArea on result, and TryComputeArea uses it as a floor for the
// required area.
if(!spec.Header.SkipAreaCheck&&TryComputeArea(spec,result,out required))
{
if((Measurements.Measurement<Measurements.AreaType,Measurements.Area>)required
>(Measurements.Measurement<Measurements.AreaType,Measurements.Area>)
spec.Material.MaxArea)
{
saturated=false;
limit=new LimitCondition(LimitKind.Area,(int)spec.Geometry.Length.Convert(
Measurements.LengthType.Inch),(int)spec.Geometry.Diameter.Convert(
Measurements.LengthType.Inch),spec.Header.OverrideDuty);
if(result==null)
result=new ProcessStream();
}
else
{
// Resizes the count to cover the required area, rounding up, so a required area of 105 over a unit
// area of 10 gives 11 units.
count=(int)System.Math.Ceiling(
(Measurements.Measurement<Measurements.AreaType,Measurements.Area>)required/
(Measurements.Measurement<Measurements.AreaType,Measurements.Area>)
spec.Geometry.UnitArea);
spec.Count=count;
result=CalculationFactory.BuildResult(spec,count);
}
}
// Defaults to 4, so a thrown check is handled like an area failure when the limit kind is chosen
// below.
int status=4;
try
{
status=CheckSystem(spec,result);
}
catch(System.Exception ex)
{
if(ex.Message==StringTable.GetString(93544))saturated=false;
}
if(status==0&&saturated)result.IsSaturated=true;
else
{
result.IsSaturated=false;
// When the final check passed, a limit already set by the area cut-off is kept. Otherwise the
// status picks the kind, and 4 or any unmatched code falls back to Area.
if(status!=0||limit==null)
{
LimitKind kind=LimitKind.Area;
if(status==1)
kind=LimitKind.Coefficient;
else if(status==2)
kind=LimitKind.PressureDrop;
else if(status==3)
kind=LimitKind.Other;
limit=new LimitCondition(kind,(int)spec.Geometry.Length.Convert(
Measurements.LengthType.Inch),(int)spec.Geometry.Diameter.Convert(
Measurements.LengthType.Inch),spec.Header.OverrideDuty);
}
}
if(limit!=null)result.ActiveLimit=limit;
return result;
}
internal static int
CheckSystem(ExchangerSpecification spec,ProcessStream stream)
{
// Returns 0 on a pass, 1 for a failed coefficient test, 2 for too much pressure drop and 4 for too
// much required area. The order of the tests decides which failure is reported when several apply.
int count=spec.Count;
stream.Sequence=count;
if(!stream.IsCoefficientAtLeast(2d))return 1;
if(!stream.IsPressureAtMost(spec.Header.MaxPressureDrop))return 2;
if(!spec.Header.SkipAreaCheck)
{
Measurements.Area required=new Measurements.Area();
if(TryComputeArea(spec,stream,out required))
{
if((Measurements.Measurement<Measurements.AreaType,Measurements.Area>)
required>(Measurements.Measurement<Measurements.AreaType,Measurements.Area>)
spec.Material.MaxArea)
{
new LimitCondition(LimitKind.Area,(int)spec.Geometry.Length.Convert(
Measurements.LengthType.Inch),(int)spec.Geometry.Diameter.Convert(
Measurements.LengthType.Inch),spec.Header.OverrideDuty);
return 4;
}
// On success the stream's count and flow area are rewritten from the required area, so the stream
// is changed and not only judged.
stream.Sequence=(int)System.Math.Ceiling(
(Measurements.Measurement<Measurements.AreaType,Measurements.Area>)required/
(Measurements.Measurement<Measurements.AreaType,Measurements.Area>)
spec.Geometry.UnitArea);
stream.FlowArea=(double)stream.Sequence*
(Measurements.Measurement<Measurements.AreaType,Measurements.Area>)
stream.ContactArea;
}
}
return 0;
}
internal static bool
TryComputeArea(ExchangerSpecification spec,ProcessStream stream,out Measurements.Area area)
{
area=new Measurements.Area();
// Without an override, a required duty above the available duty yields no area.
if(!spec.Header.OverrideDuty&&(Measurements.Measurement<Measurements.
HeatUnitType,Measurements.HeatUnit>)spec.Header.RequiredDuty>
(Measurements.Measurement<Measurements.HeatUnitType,
Measurements.HeatUnit>)spec.Header.AvailableDuty)return false;
AreaCategory category=spec.Material.Category;
// Unrestricted material returns false and leaves area at its default.
if(category!=AreaCategory.Unrestricted)
{
// The base area is pi times height times diameter in square feet, so a height of 6 ft and a
// diameter of 2 ft gives about 37.7 square feet.
area=3.141592653589793*
(Measurements.Measurement<Measurements.AreaType,Measurements.Area>)
new Measurements.Area(Measurements.AreaType.FootSqrd,spec.Material.Height.Convert(
Measurements.LengthType.Foot)*spec.Geometry.Diameter.Convert(Measurements.
LengthType.Foot));
// Up to 8 ft the base area is used as it is, raised to FlowArea if that is larger, and the result
// is in square meters.
if((Measurements.Measurement<Measurements.LengthType,
Measurements.Length>)
spec.Material.Height<=(Measurements.Measurement<Measurements.LengthType,
Measurements.Length>)new Measurements.Length(Measurements.
LengthType.Foot,8d))
{
area=3.141592653589793*
(Measurements.Measurement<Measurements.AreaType,Measurements.Area>)
new Measurements.Area(Measurements.AreaType.FootSqrd,spec.Material.Height.Convert(
Measurements.LengthType.Foot)*spec.Geometry.Diameter.Convert(Measurements.
LengthType.Foot));
area=new Measurements.Area(Measurements.AreaType.MeterSqrd,System.Math.Max
(area.Convert(Measurements.AreaType.MeterSqrd),stream.FlowArea.Convert(Measurements.
AreaType.MeterSqrd)));
return true;
}
if((Measurements.Measurement<Measurements.LengthType,Measurements.Length>)
spec.Material.Height>(Measurements.Measurement<Measurements.LengthType,
Measurements.Length>)new Measurements.Length(Measurements.
LengthType.Foot,8d))
{
// Taller material multiplies the base area by 2 up to 16 ft, by 3 up to 32 ft and by 4 beyond
// that. Each product is compared with a FlowArea conversion and then again with plain FlowArea in
// square meters.
if((Measurements.Measurement<Measurements.LengthType,
Measurements.Length>)
spec.Material.Height<=(Measurements.Measurement<Measurements.LengthType,
Measurements.Length>)new Measurements.Length(Measurements.
LengthType.Foot,16d))
{
area=new Measurements.Area(Measurements.AreaType.FootSqrd,System.Math.
Max(area.Convert(Measurements.AreaType.FootSqrd)*
2d,stream.FlowArea.Convert(Measurements.AreaType.FootSqrd,50d)));
area=new Measurements.Area(Measurements.AreaType.MeterSqrd,System.Math.
Max(area.Convert(Measurements.AreaType.MeterSqrd),
stream.FlowArea.Convert(Measurements.AreaType.MeterSqrd)));
return true;
}
else
{
if((Measurements.Measurement<Measurements.LengthType,
Measurements.Length>)
spec.Material.Height<=(Measurements.Measurement<Measurements.LengthType,
Measurements.Length>)new Measurements.Length(Measurements.
LengthType.Foot,32d))
{
area=new Measurements.Area(Measurements.AreaType.FootSqrd,System.Math.
Max(area.Convert(Measurements.AreaType.FootSqrd)*
3d,stream.FlowArea.Convert(Measurements.AreaType.FootSqrd,75d)));
area=new Measurements.Area(Measurements.AreaType.MeterSqrd,System.Math.
Max(area.Convert(Measurements.AreaType.MeterSqrd),
stream.FlowArea.Convert(Measurements.AreaType.MeterSqrd)));
return true;
}
if((Measurements.Measurement<Measurements.LengthType,
Measurements.Length>)spec.Material.Height>
(Measurements.Measurement<Measurements.LengthType,
Measurements.Length>)new Measurements.Length(Measurements.
LengthType.Foot,32d))
{
area=new Measurements.Area(Measurements.AreaType.FootSqrd,System.Math.
Max(area.Convert(Measurements.AreaType.FootSqrd)*
4d,stream.FlowArea.Convert(Measurements.AreaType.FootSqrd,100d)));
area=new Measurements.Area(Measurements.AreaType.MeterSqrd,System.Math.
Max(area.Convert(Measurements.AreaType.MeterSqrd),
stream.FlowArea.Convert(Measurements.AreaType.MeterSqrd)));
return true;
}
}
}
}
// Reached when the height falls in none of the ranges above.
return false;
}
}
