/*
 * Pairs each tank shape with a localized label for list controls, and holds two calculations used
 * alongside that list. GetElementOptions builds the six options in display order. ComputeVolume
 * copies three LengthUserControl selections and the option's own shape into a fresh Tank, then
 * hands it to Tank.ComputeVolume. LookupCorrectionFactor reads no instance state: it walks nested
 * flag tests (myspheralsystem, then ispecosystem, then optoactive where it applies), then an exact
 * width match, then a temperature band, and returns 0 when any step finds no table. Kind and Name
 * are fixed by the constructor, so an option never changes after it is built.
 */
using CustomCommon.Conversion;
using Measurements;
using System.Collections.Generic;

/// <summary>
/// One tank shape paired with its localized label. ToString returns the label so list controls can
/// show it.
/// </summary>
sealed class ElementOption {
   /// <summary>
   /// The shape this option stands for. Only the constructor writes it, through the private Kind
   /// setter, and ComputeVolume copies it into tank.Shape.
   /// </summary>
   private AreaCategory kind;
   /// <summary>
   /// The label shown in lists. The constructor stores it unchecked, so a null name makes ToString
   /// return null.
   /// </summary>
   private string name;

   /// <summary>
   /// No validation is done: any AreaCategory value and any string, including null, are kept as
   /// given. Assigning through the properties has the same effect as assigning the fields, since
   /// the setters only store the value.
   /// </summary>
   public ElementOption(AreaCategory kind, string name) {
      this.Kind = kind;
      this.Name = name;
   }

   /// <summary>
   /// Public read and private write, so code outside this class can read the shape but cannot
   /// replace it after construction.
   /// </summary>
   public AreaCategory Kind
   {
      get { return kind; }
      private set { kind = value; }
   }

   /// <summary>
   /// Same access pattern as Kind: readable everywhere, settable only from inside this class.
   /// </summary>
   public string Name
   {
      get { return name; }
      private set { name = value; }
   }

   /// <summary>
   /// For an option built with a null name this returns null.
   /// </summary>
   public override string ToString() {
      return Name;
   }

   /// <summary>
   /// Builds a new list on each call. List order is display order, so a caller that selects by
   /// index depends on it.
   /// </summary>
   public static List<ElementOption> GetElementOptions() {
      // Because the list is new each time, a caller may add, remove or reorder entries without
      // affecting any other caller or any later call.
      List<ElementOption> types = new List<ElementOption>();

      // Labels are read from StringTable on every call, so each list carries the text StringTable
      // gives at that moment. Indexes run 0 vertical cylinder, 1 horizontal cylinder, 2 square, 3
      // rectangle, 4 sphere, 5 cone. Moving a line shifts every index after it.
      types.Add(new ElementOption(AreaCategory.VerticalCylinder, StringTable.getText(57278)));
      types.Add(new ElementOption(AreaCategory.HorizontalCylinder, StringTable.getText(57288)));
      types.Add(new ElementOption(AreaCategory.Square, StringTable.getText(57297)));
      types.Add(new ElementOption(AreaCategory.Rectangle, StringTable.getText(57320)));
      types.Add(new ElementOption(AreaCategory.Sphere, StringTable.getText(57361)));
      types.Add(new ElementOption(AreaCategory.Cone, StringTable.getText(57400)));

      // The caller receives the only reference to this list.
      return types;
   }

   /// <summary>
   /// Copies the three selected lengths and this option's shape into a Tank, then returns the
   /// volume computed from it.
   /// </summary>
   public Volume ComputeVolume(CustomCommon.Conversion.LengthUserControl heightUC, CustomCommon.Conversion.LengthUserControl diameterUC, CustomCommon.Conversion.LengthUserControl depthUC) {
      // A new Tank is created for each call, so nothing carries over between calls and the option
      // itself is not changed.
      Tank tank = new Tank();
      // The "as" cast leaves the value null when the selection is not a Length.
      tank.Height = heightUC.SelectedMeasure as Measurements.Length;
      // Depth is read here. For Square it is read again below as the width, so the same selection
      // feeds both.
      tank.Diameter = diameterUC.SelectedMeasure as Measurements.Length;
      tank.Depth = depthUC.SelectedMeasure as Measurements.Length;
      // Shape must be set before the Width line below, because that line reads tank.Shape to
      // decide where the width comes from.
      tank.Shape = this.Kind;
      // Width takes the depth selection only for Square. Every other shape gets a default Length.
      tank.Width = tank.Shape == AreaCategory.Square ? depthUC.SelectedMeasure as Measurements.Length : new Measurements.Length();

      // The volume comes entirely from Tank.ComputeVolume. The false argument is fixed here, so
      // every call from this method passes the same setting.
      return Tank.ComputeVolume(tank, false);
   }

   /// <summary>
   /// Returns a table value chosen by the two system flags, the width and the temperature. Any
   /// combination or temperature not covered by a table returns 0. The width must equal the literal
   /// 1.0, 1.2, 1.4 or 1.6 exactly, because double equality is used. A computed value such as 0.6 *
   /// 2 may not match. A NaN temperature fails every range test and also returns 0.
   /// </summary>
   public double LookupCorrectionFactor(double exakttemp, bool myspheralsystem, double myusernotewidth, bool ispecosystem, bool optoactive) {
      // Stays 0 unless a branch below assigns it.
      double mymaks = 0;
      // When myspheralsystem is set, the tables span -20 to 1000 and optoactive is ignored.
      if (myspheralsystem == true) {
         // Inside myspheralsystem, ispecosystem picks between two sets of tables, each keyed by
         // widths 1.0, 1.2 and 1.4 only. A width of 1.6 matches nothing here and returns 0.
         if (ispecosystem == true) {
            // Each width block splits the temperature into bands. The value is flat from -20 to
            // 500, then continues in bands of about 50 up to 1000.
            if (myusernotewidth == 1.0) {
               // The lower band includes both ends. Every later band excludes its lower end and
               // includes its upper end, so a temperature on a boundary belongs to the lower band.
               if (exakttemp <= 500 & exakttemp >= - 20) {
                  // The bands use the non-short-circuiting &, so both comparisons run, but with no
                  // side effects the result is the same as with &&. Example: width 1.0 with
                  // exakttemp 100 gives 339. Exakttemp -20 also gives 339, while -20.5 fails every
                  // band and returns 0.
                  mymaks = 339;
               } else if (exakttemp > 500 & exakttemp <= 600) {
                  // With a slope of -0.00 the product is zero, so the band yields its base value.
                  // Exakttemp 550 gives (-0.00) * 50 + 339 = 339, the same as the flat band below
                  // it.
                  mymaks = (- 0.00) * (exakttemp - 500) + 339;
               } else if (exakttemp > 600 & exakttemp <= 650) {
                  // Example: exakttemp 620 gives (-0.00) * 20 + 329 = 329. Exakttemp of exactly
                  // 600 stays in the band above and gives 339.
                  mymaks = (- 0.00) * (exakttemp - 600) + 329;
               } else if (exakttemp > 650 & exakttemp <= 700) {
                  mymaks = (- 0.00) * (exakttemp - 650) + 319;
               } else if (exakttemp > 700 & exakttemp <= 750) {
                  // Only this band carries a slope of -1.00, so here the value falls with
                  // temperature. Exakttemp 720 gives -1.00 * 20 + 307 = 287, and exakttemp 750
                  // gives 257. Just above 750 the next band takes over and gives 251.
                  mymaks = (- 1.00) * (exakttemp - 700) + 307;
               } else if (exakttemp > 750 & exakttemp <= 800) {
                  mymaks = (- 0.00) * (exakttemp - 750) + 251;
               } else if (exakttemp > 800 & exakttemp <= 850) {
                  mymaks = (- 0.00) * (exakttemp - 800) + 203;
               } else if (exakttemp > 850 & exakttemp <= 900) {
                  mymaks = (- 0.00) * (exakttemp - 850) + 158;
               } else if (exakttemp > 900 & exakttemp <= 950) {
                  mymaks = (- 0.00) * (exakttemp - 900) + 114;
               } else if (exakttemp > 950 & exakttemp <= 1000) {
                  // The last band ends at 1000 inclusive. Exakttemp 1000 gives 68, while 1000.5
                  // matches no band and the method returns 0.
                  mymaks = (- 0.00) * (exakttemp - 950) + 68;
               }
            } else if (myusernotewidth == 1.2) {
               // Width 1.2 uses the same band edges as width 1.0, with different base values.
               if (exakttemp <= 500 & exakttemp >= - 20) {
                  // Example: width 1.2 with exakttemp 400 gives 279. Every later band in this
                  // block has zero slope, so each yields its base value as written.
                  mymaks = 279;
               } else if (exakttemp > 500 & exakttemp <= 600) {
                  mymaks = (- 0.00) * (exakttemp - 500) + 279;
               } else if (exakttemp > 600 & exakttemp <= 650) {
                  mymaks = (- 0.00) * (exakttemp - 600) + 271;
               } else if (exakttemp > 650 & exakttemp <= 700) {
                  mymaks = (- 0.00) * (exakttemp - 650) + 262;
               } else if (exakttemp > 700 & exakttemp <= 750) {
                  mymaks = (- 0.00) * (exakttemp - 700) + 252;
               } else if (exakttemp > 750 & exakttemp <= 800) {
                  mymaks = (- 0.00) * (exakttemp - 750) + 206;
               } else if (exakttemp > 800 & exakttemp <= 850) {
                  mymaks = (- 0.00) * (exakttemp - 800) + 167;
               } else if (exakttemp > 850 & exakttemp <= 900) {
                  mymaks = (- 0.00) * (exakttemp - 850) + 130;
               } else if (exakttemp > 900 & exakttemp <= 950) {
                  mymaks = (- 0.00) * (exakttemp - 900) + 93;
               } else if (exakttemp > 950 & exakttemp <= 1000) {
                  mymaks = (- 0.00) * (exakttemp - 950) + 56;
               }
            } else if (myusernotewidth == 1.4) {
               if (exakttemp <= 500 & exakttemp >= - 20) {
                  // Width 1.4 follows the same band edges again. Exakttemp 780 lands in the 750 to
                  // 800 band and gives 141.
                  mymaks = 190;
               } else if (exakttemp > 500 & exakttemp <= 600) {
                  mymaks = (- 0.00) * (exakttemp - 500) + 190;
               } else if (exakttemp > 600 & exakttemp <= 650) {
                  mymaks = (- 0.00) * (exakttemp - 600) + 184;
               } else if (exakttemp > 650 & exakttemp <= 700) {
                  mymaks = (- 0.00) * (exakttemp - 650) + 179;
               } else if (exakttemp > 700 & exakttemp <= 750) {
                  mymaks = (- 0.00) * (exakttemp - 700) + 172;
               } else if (exakttemp > 750 & exakttemp <= 800) {
                  mymaks = (- 0.00) * (exakttemp - 750) + 141;
               } else if (exakttemp > 800 & exakttemp <= 850) {
                  mymaks = (- 0.00) * (exakttemp - 800) + 114;
               } else if (exakttemp > 850 & exakttemp <= 900) {
                  mymaks = (- 0.00) * (exakttemp - 850) + 88;
               } else if (exakttemp > 900 & exakttemp <= 950) {
                  mymaks = (- 0.00) * (exakttemp - 900) + 64;
               } else if (exakttemp > 950 & exakttemp <= 1000) {
                  mymaks = (- 0.00) * (exakttemp - 950) + 38;
               }
            }
         } else {
            // These are the non-eco tables for the same widths 1.0, 1.2 and 1.4 and the same band
            // edges, with lower base values than the eco tables above.
            if (myusernotewidth == 1.0) {
               if (exakttemp <= 500 & exakttemp >= - 20) {
                  // With ispecosystem false, width 1.0 and exakttemp 100 give 236, against 339
                  // from the matching table above.
                  mymaks = 236;
               } else if (exakttemp > 500 & exakttemp <= 600) {
                  mymaks = (- 0.00) * (exakttemp - 500) + 236;
               } else if (exakttemp > 600 & exakttemp <= 650) {
                  mymaks = (- 0.00) * (exakttemp - 600) + 229;
               } else if (exakttemp > 650 & exakttemp <= 700) {
                  mymaks = (- 0.00) * (exakttemp - 650) + 222;
               } else if (exakttemp > 700 & exakttemp <= 750) {
                  // Unlike the matching ispecosystem table, this 700 to 750 band has zero slope,
                  // so exakttemp 720 gives 214.
                  mymaks = (- 0.00) * (exakttemp - 700) + 214;
               } else if (exakttemp > 750 & exakttemp <= 800) {
                  mymaks = (- 0.00) * (exakttemp - 750) + 175;
               } else if (exakttemp > 800 & exakttemp <= 850) {
                  mymaks = (- 0.00) * (exakttemp - 800) + 142;
               } else if (exakttemp > 850 & exakttemp <= 900) {
                  mymaks = (- 0.00) * (exakttemp - 850) + 110;
               } else if (exakttemp > 900 & exakttemp <= 950) {
                  mymaks = (- 0.00) * (exakttemp - 900) + 79;
               } else if (exakttemp > 950 & exakttemp <= 1000) {
                  // Exakttemp 1000 gives 47. Above 1000 the method returns 0.
                  mymaks = (- 0.00) * (exakttemp - 950) + 47;
               }
            } else if (myusernotewidth == 1.2) {
               if (exakttemp <= 500 & exakttemp >= - 20) {
                  // Example: width 1.2 with exakttemp 960 falls in the 950 to 1000 band and gives
                  // 46.
                  mymaks = 229;
               } else if (exakttemp > 500 & exakttemp <= 600) {
                  mymaks = (- 0.00) * (exakttemp - 500) + 229;
               } else if (exakttemp > 600 & exakttemp <= 650) {
                  mymaks = (- 0.00) * (exakttemp - 600) + 222;
               } else if (exakttemp > 650 & exakttemp <= 700) {
                  mymaks = (- 0.00) * (exakttemp - 650) + 215;
               } else if (exakttemp > 700 & exakttemp <= 750) {
                  mymaks = (- 0.00) * (exakttemp - 700) + 207;
               } else if (exakttemp > 750 & exakttemp <= 800) {
                  mymaks = (- 0.00) * (exakttemp - 750) + 169;
               } else if (exakttemp > 800 & exakttemp <= 850) {
                  mymaks = (- 0.00) * (exakttemp - 800) + 137;
               } else if (exakttemp > 850 & exakttemp <= 900) {
                  mymaks = (- 0.00) * (exakttemp - 850) + 106;
               } else if (exakttemp > 900 & exakttemp <= 950) {
                  mymaks = (- 0.00) * (exakttemp - 900) + 77;
               } else if (exakttemp > 950 & exakttemp <= 1000) {
                  mymaks = (- 0.00) * (exakttemp - 950) + 46;
               }
            } else if (myusernotewidth == 1.4) {
               if (exakttemp <= 500 & exakttemp >= - 20) {
                  // Width 1.4 here runs from 158 on the flat band down to 32 in the 950 to 1000
                  // band.
                  mymaks = 158;
               } else if (exakttemp > 500 & exakttemp <= 600) {
                  mymaks = (- 0.00) * (exakttemp - 500) + 158;
               } else if (exakttemp > 600 & exakttemp <= 650) {
                  mymaks = (- 0.00) * (exakttemp - 600) + 153;
               } else if (exakttemp > 650 & exakttemp <= 700) {
                  mymaks = (- 0.00) * (exakttemp - 650) + 149;
               } else if (exakttemp > 700 & exakttemp <= 750) {
                  mymaks = (- 0.00) * (exakttemp - 700) + 143;
               } else if (exakttemp > 750 & exakttemp <= 800) {
                  mymaks = (- 0.00) * (exakttemp - 750) + 117;
               } else if (exakttemp > 800 & exakttemp <= 850) {
                  mymaks = (- 0.00) * (exakttemp - 800) + 95;
               } else if (exakttemp > 850 & exakttemp <= 900) {
                  mymaks = (- 0.00) * (exakttemp - 850) + 73;
               } else if (exakttemp > 900 & exakttemp <= 950) {
                  mymaks = (- 0.00) * (exakttemp - 900) + 53;
               } else if (exakttemp > 950 & exakttemp <= 1000) {
                  // At 950 to 1000 this table gives 32, the smallest non-zero value any table in
                  // the method produces.
                  mymaks = (- 0.00) * (exakttemp - 950) + 32;
               }
            }
         }
      } else {
         // When myspheralsystem is not set, the tables span -20 to 850. The value is flat up to
         // 300, followed by bands of 100 and then 50.
         if (ispecosystem == true) {
            // Without optoactive, the eco branch assigns nothing, so every such call returns 0.
            if (optoactive == true) {
               // The eco tables accept widths 1.2, 1.4 and 1.6. Width 1.0 returns 0 here.
               if (myusernotewidth == 1.2) {
                  // Temperatures below -20 or above 850 match no band and return 0.
                  if (exakttemp <= 300 & exakttemp >= - 20) {
                     // Example: myspheralsystem false, ispecosystem and optoactive true, width 1.2
                     // and exakttemp 250 give 353. Exakttemp 300 also gives 353, since the flat
                     // band includes its upper end.
                     mymaks = 353;
                  } else if (exakttemp > 300 & exakttemp <= 400) {
                     mymaks = (- 0.00) * (exakttemp - 300) + 353;
                  } else if (exakttemp > 400 & exakttemp <= 500) {
                     // Exakttemp 450 gives (-0.00) * 50 + 316 = 316. Exakttemp of exactly 400
                     // stays in the band above and gives 353.
                     mymaks = (- 0.00) * (exakttemp - 400) + 316;
                  } else if (exakttemp > 500 & exakttemp <= 600) {
                     mymaks = (- 0.00) * (exakttemp - 500) + 285;
                  } else if (exakttemp > 600 & exakttemp <= 650) {
                     mymaks = (- 0.00) * (exakttemp - 600) + 259;
                  } else if (exakttemp > 650 & exakttemp <= 700) {
                     mymaks = (- 0.00) * (exakttemp - 650) + 247;
                  } else if (exakttemp > 700 & exakttemp <= 750) {
                     mymaks = (- 0.00) * (exakttemp - 700) + 237;
                  } else if (exakttemp > 750 & exakttemp <= 800) {
                     mymaks = (- 0.00) * (exakttemp - 750) + 228;
                  } else if (exakttemp > 800 & exakttemp <= 850) {
                     // Exakttemp 850 gives 219, the last value of this table. Exakttemp 851
                     // returns 0.
                     mymaks = (- 0.00) * (exakttemp - 800) + 219;
                  }
               } else if (myusernotewidth == 1.4) {
                  if (exakttemp <= 300 & exakttemp >= - 20) {
                     mymaks = 213;
                  } else if (exakttemp > 300 & exakttemp <= 400) {
                     mymaks = (- 0.00) * (exakttemp - 300) + 213;
                  } else if (exakttemp > 400 & exakttemp <= 500) {
                     mymaks = (- 0.00) * (exakttemp - 400) + 176;
                  } else if (exakttemp > 500 & exakttemp <= 600) {
                     mymaks = (- 0.00) * (exakttemp - 500) + 145;
                  } else if (exakttemp > 600 & exakttemp <= 650) {
                     mymaks = (- 0.00) * (exakttemp - 600) + 119;
                  } else if (exakttemp > 650 & exakttemp <= 700) {
                     mymaks = (- 0.00) * (exakttemp - 650) + 107;
                  } else if (exakttemp > 700 & exakttemp <= 750) {
                     mymaks = (- 0.00) * (exakttemp - 700) + 97;
                  } else if (exakttemp > 750 & exakttemp <= 800) {
                     mymaks = (- 0.00) * (exakttemp - 750) + 88;
                  } else if (exakttemp > 800 & exakttemp <= 850) {
                     // Exakttemp 820 falls in the 800 to 850 band and gives 79.
                     mymaks = (- 0.00) * (exakttemp - 800) + 79;
                  }
               } else if (myusernotewidth == 1.6) {
                  if (exakttemp <= 300 & exakttemp >= - 20) {
                     // The 1.6 table is reached only by a width equal to the literal 1.6.
                     // Exakttemp 0 gives 216.
                     mymaks = 216;
                  } else if (exakttemp > 300 & exakttemp <= 400) {
                     mymaks = (- 0.00) * (exakttemp - 300) + 216;
                  } else if (exakttemp > 400 & exakttemp <= 500) {
                     mymaks = (- 0.00) * (exakttemp - 400) + 176;
                  } else if (exakttemp > 500 & exakttemp <= 600) {
                     mymaks = (- 0.00) * (exakttemp - 500) + 148;
                  } else if (exakttemp > 600 & exakttemp <= 650) {
                     mymaks = (- 0.00) * (exakttemp - 600) + 122;
                  } else if (exakttemp > 650 & exakttemp <= 700) {
                     mymaks = (- 0.00) * (exakttemp - 650) + 110;
                  } else if (exakttemp > 700 & exakttemp <= 750) {
                     mymaks = (- 0.00) * (exakttemp - 700) + 100;
                  } else if (exakttemp > 750 & exakttemp <= 800) {
                     mymaks = (- 0.00) * (exakttemp - 750) + 91;
                  } else if (exakttemp > 800 & exakttemp <= 850) {
                     mymaks = (- 0.00) * (exakttemp - 800) + 82;
                  }
               }
            }
         } else {
            // The non-eco tables split on optoactive, and each side accepts a different set of
            // widths.
            if (optoactive == true) {
               // With optoactive, only width 1.4 has a table.
               if (myusernotewidth == 1.4) {
                  if (exakttemp <= 300 & exakttemp >= - 20) {
                     // This is the only table for ispecosystem false with optoactive true. Width
                     // 1.4 with exakttemp 100 gives 184, while widths 1.2 and 1.6 return 0.
                     mymaks = 184;
                  } else if (exakttemp > 300 & exakttemp <= 400) {
                     mymaks = (- 0.00) * (exakttemp - 300) + 184;
                  } else if (exakttemp > 400 & exakttemp <= 500) {
                     mymaks = (- 0.00) * (exakttemp - 400) + 147;
                  } else if (exakttemp > 500 & exakttemp <= 600) {
                     mymaks = (- 0.00) * (exakttemp - 500) + 116;
                  } else if (exakttemp > 600 & exakttemp <= 650) {
                     mymaks = (- 0.00) * (exakttemp - 600) + 90;
                  } else if (exakttemp > 650 & exakttemp <= 700) {
                     mymaks = (- 0.00) * (exakttemp - 650) + 78;
                  } else if (exakttemp > 700 & exakttemp <= 750) {
                     mymaks = (- 0.00) * (exakttemp - 700) + 68;
                  } else if (exakttemp > 750 & exakttemp <= 800) {
                     mymaks = (- 0.00) * (exakttemp - 750) + 59;
                  } else if (exakttemp > 800 & exakttemp <= 850) {
                     // At exakttemp 850 this table gives 50. Exakttemp 850.5 returns 0.
                     mymaks = (- 0.00) * (exakttemp - 800) + 50;
                  }
               }
            } else {
               // Without optoactive, only widths 1.2 and 1.6 have tables. Width 1.4 returns 0
               // here.
               if (myusernotewidth == 1.2) {
                  if (exakttemp <= 300 & exakttemp >= - 20) {
                     // Example: ispecosystem and optoactive both false, width 1.2 and exakttemp
                     // 620 give 201.
                     mymaks = 295;
                  } else if (exakttemp > 300 & exakttemp <= 400) {
                     mymaks = (- 0.00) * (exakttemp - 300) + 295;
                  } else if (exakttemp > 400 & exakttemp <= 500) {
                     mymaks = (- 0.00) * (exakttemp - 400) + 258;
                  } else if (exakttemp > 500 & exakttemp <= 600) {
                     mymaks = (- 0.00) * (exakttemp - 500) + 227;
                  } else if (exakttemp > 600 & exakttemp <= 650) {
                     mymaks = (- 0.00) * (exakttemp - 600) + 201;
                  } else if (exakttemp > 650 & exakttemp <= 700) {
                     mymaks = (- 0.00) * (exakttemp - 650) + 189;
                  } else if (exakttemp > 700 & exakttemp <= 750) {
                     mymaks = (- 0.00) * (exakttemp - 700) + 179;
                  } else if (exakttemp > 750 & exakttemp <= 800) {
                     mymaks = (- 0.00) * (exakttemp - 750) + 170;
                  } else if (exakttemp > 800 & exakttemp <= 850) {
                     mymaks = (- 0.00) * (exakttemp - 800) + 161;
                  }
               } else if (myusernotewidth == 1.6) {
                  if (exakttemp <= 300 & exakttemp >= - 20) {
                     // Width 1.6 here runs from 170 on the flat band down to 36 in the 800 to 850
                     // band.
                     mymaks = 170;
                  } else if (exakttemp > 300 & exakttemp <= 400) {
                     mymaks = (- 0.00) * (exakttemp - 300) + 170;
                  } else if (exakttemp > 400 & exakttemp <= 500) {
                     mymaks = (- 0.00) * (exakttemp - 400) + 133;
                  } else if (exakttemp > 500 & exakttemp <= 600) {
                     mymaks = (- 0.00) * (exakttemp - 500) + 102;
                  } else if (exakttemp > 600 & exakttemp <= 650) {
                     mymaks = (- 0.00) * (exakttemp - 600) + 76;
                  } else if (exakttemp > 650 & exakttemp <= 700) {
                     mymaks = (- 0.00) * (exakttemp - 650) + 64;
                  } else if (exakttemp > 700 & exakttemp <= 750) {
                     mymaks = (- 0.00) * (exakttemp - 700) + 54;
                  } else if (exakttemp > 750 & exakttemp <= 800) {
                     mymaks = (- 0.00) * (exakttemp - 750) + 45;
                  } else if (exakttemp > 800 & exakttemp <= 850) {
                     mymaks = (- 0.00) * (exakttemp - 800) + 36;
                  }
               }
            }
         }
      }
      // A return of 0 cannot be told apart from a real table value and means no match.
      return mymaks;
   }
}
