/*
 * A code row whose stored integer code is read as a PlateThetaCodes value.
 */
namespace HxData.Model
{
  [Table(Name = "Part")]
  public class PlateThetaCode : Code
  {
    public static implicit operator PlateThetaCodes(PlateThetaCode code) => code.Code;

    public PlateThetaCodes Code => (PlateThetaCodes) this.code;
  }
}
