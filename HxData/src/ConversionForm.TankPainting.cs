/*
 * Draws three tank pictures on the Graphics of a PaintEventArgs, using GDI+ GraphicsPath arcs and
 * lines. The light-blue liquid region in each is sized by the ratio of volumeInput to the capacity
 * that ConversionSource.CalculateVolume works out from coneHeightInput, diameterInput and
 * cylinderLengthInput, both in cubic metres. Every method paints the liquid first and the outlines
 * last, so the strokes stay on top. The two Dimension2 arguments are pixel extents. The methods
 * read the same form fields (the inputs and accentPen) and keep no state between calls.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;

public partial class ConversionForm : CustomForms.PersistStateForm, IConversionView
{
    /// <summary>
    /// Draws a standing drum, c pixels tall and d wide, with elliptical top and bottom. The liquid
    /// surface sits at a depth set by the volume-to-capacity fraction, counted down from the top.
    /// </summary>
    private void DrawTankOutline(System.Windows.Forms.PaintEventArgs a, ConversionSource b, Dimension2 c, Dimension2 d)
    {
        double _drum_volume = b.CalculateVolume(coneHeightInput, diameterInput, cylinderLengthInput).Convert(Measurements.VolumeType.CubicMeters);
        float _water_top = 0;
        float _drum_height = c.AsFloat();
        float _drum_width = d.AsFloat();

        // Both ellipses are 10% of the width, and the half value centres an arc on a seam line.
        // For example, a width of 200 gives ellipses 20 high and an offset of 10.
        float _top_ellipse_height = _drum_width * 0.1f / 2;
        float _ellipse_height = _drum_width * 0.1f;

        // This is the fill fraction. For example, 3 m³ in a 4 m³ drum gives 0.75.
        float _fluid_height = Convert.ToSingle(volumeInput.Convert(Measurements.VolumeType.CubicMeters) / _drum_volume);

        // The fraction is rounded to two places before scaling. With a height of 300 and a
        // fraction of 0.75, the surface sits at y = 300 × 0.25 = 75. At or above capacity
        // _water_top stays 0, so the liquid reaches the top seam.
        if (volumeInput.Convert(Measurements.VolumeType.CubicMeters) < _drum_volume && volumeInput.Value != 0 && _fluid_height < 1)
            _water_top = _drum_height * (1 - (float)Math.Round(_fluid_height, 2));

        // water (empty or full)
        if (volumeInput.Value != 0)
        {
            // A sweep of 180 from 180° traces the upper (far) half of the surface ellipse. It ends
            // at the right edge, at the mid-height of the surface.
            var _path_water_top = new GraphicsPath();
            _path_water_top.AddArc(0, _water_top, _drum_width, _ellipse_height, 180, 180);
            var _water_top_last = _path_water_top.GetLastPoint();
            a.Graphics.DrawPath(Pens.LightBlue, _path_water_top);

            var _path_water_bottom = new GraphicsPath();
            // Builds the liquid body: down the left wall to the bottom seam, along the lower half
            // of the bottom ellipse, then back up the right wall to the surface. FillPath closes
            // it across the surface.
            _path_water_bottom.AddLine(0, _path_water_top.GetLastPoint().Y, 0, _drum_height + _top_ellipse_height);
            _path_water_bottom.GetLastPoint();
            _path_water_bottom.AddArc(0, _path_water_bottom.GetLastPoint().Y - _top_ellipse_height, _drum_width, _ellipse_height, 180, -180);
            _path_water_bottom.AddLine(_path_water_top.GetLastPoint().X, _path_water_bottom.GetLastPoint().Y, _drum_width, _water_top_last.Y);
            var _water_bottom_last = _path_water_bottom.GetLastPoint();
            a.Graphics.FillPath(Brushes.LightBlue, _path_water_bottom);

            var _path_water_ellipse = new GraphicsPath();
            // _water_bottom_last.Y equals the surface mid-height, so this full ellipse falls
            // exactly on the arc at 29. It shows the liquid surface from above, filled over the
            // body.
            _path_water_ellipse.AddArc(0, _water_bottom_last.Y - _top_ellipse_height, _drum_width, _ellipse_height, 180, 360);
            a.Graphics.DrawPath(Pens.Gray, _path_water_ellipse);
            a.Graphics.FillPath(Brushes.LightBlue, _path_water_ellipse);
        }

        // The full 360° top ellipse ends back at its left point. That is why the left wall at 50
        // starts from there.
        var _path_tank = new GraphicsPath();
        _path_tank.AddArc(0, 0, _drum_width, _ellipse_height, 180, 360);
        var _tank_top_last = _path_tank.GetLastPoint();
        _path_tank.AddLine(0, _path_tank.GetLastPoint().Y, 0, _drum_height);
        _path_tank.AddArc(0, _path_tank.GetLastPoint().Y, _drum_width, _ellipse_height, 180, -180);
        var _tank_bottom_last = _path_tank.GetLastPoint();
        _path_tank.AddLine(_path_tank.GetLastPoint().X, _path_tank.GetLastPoint().Y, _path_tank.GetLastPoint().X, _tank_top_last.Y);
        a.Graphics.DrawPath(System.Drawing.Pens.Black, _path_tank);

        var _path_tank_bottom = new GraphicsPath();
        // _tank_bottom_last is the right point of the bottom seam ellipse. Offsetting by half its
        // height redraws that ellipse's far upper half in accentPen.
        _path_tank_bottom.AddArc(0, _tank_bottom_last.Y - _top_ellipse_height, _drum_width, _ellipse_height, 180, 180);
        a.Graphics.DrawPath(accentPen, _path_tank_bottom);
    }

    /// <summary>
    /// Draws a drum lying on its side, c pixels long and d high, with rounded ends. The fill is a
    /// rectangle up to a flat liquid line, and white masks trim it to the rounded ends.
    /// </summary>
    private void DrawPartialFill(System.Windows.Forms.PaintEventArgs a, ConversionSource b, Dimension2 c, Dimension2 d)
    {
        var _drum_volume = b.CalculateVolume(coneHeightInput, diameterInput, cylinderLengthInput).Convert(Measurements.VolumeType.CubicMeters);
        // Despite the names, _drum_width is the width of the end ellipses (a quarter of the
        // height) and _drum_height is the width of the narrower end rings (a tenth). With d = 200
        // these give 50 and 20, so _left is 25 and _right is 10.
        float _drum_width = d.AsFloat() * 0.25f;
        float _drum_height = d.AsFloat() * 0.1f;

        float _fluid_height = 0;
        float _top = 0;

        float _length = c.AsFloat();
        float _height = d.AsFloat();

        float _left = _drum_width / 2;
        float _right = _drum_height / 2;

        // At zero volume or at or above capacity, _top stays 0. The drum is drawn full only at or
        // above capacity.
        if (volumeInput.Convert(Measurements.VolumeType.CubicMeters) < _drum_volume && volumeInput.Convert(Measurements.VolumeType.Gallons) != 0)
        {

            // With a height of 200 and a fraction of 0.4, _top = 200 × 0.6 = 120.
            _fluid_height = Convert.ToSingle(volumeInput.Convert(Measurements.VolumeType.CubicMeters) / _drum_volume);

            if (_fluid_height < 1)
                _top = _height * (1 - (float)Math.Round(volumeInput.Convert(Measurements.VolumeType.CubicMeters) / _drum_volume, 2));
        }

        // A nonzero _top means a partial fill. A zero _top with a nonzero volume means the drum is
        // drawn full. This includes fractions such as 0.996, which round to 1.00 and give _top =
        // 0.
        if (_top != 0)
        {
            var _path_water_top = new GraphicsPath();
            // The surface line runs past the right end to _length + _left. The white cover paths
            // below then hide the overhang outside the rounded end.
            _path_water_top.AddLine(0, _top, _length + _left, _top);
            a.Graphics.DrawPath(Pens.Gray, _path_water_top);

            var _path_water_bottom = new GraphicsPath();
            _path_water_bottom.AddLine(_path_water_top.GetLastPoint().X, _top, _path_water_top.GetLastPoint().X, _height);
            _path_water_bottom.AddLine(_path_water_bottom.GetLastPoint().X, _path_water_bottom.GetLastPoint().Y, 0, _height);
            _path_water_bottom.GetLastPoint();
            _path_water_bottom.AddLine(_path_water_bottom.GetLastPoint().X, _height, _path_water_bottom.GetLastPoint().X, _top);
            a.Graphics.FillPath(Brushes.LightBlue, _path_water_bottom);
        }
        else if (volumeInput.Convert(Measurements.VolumeType.Gallons) != 0)
        {
            // When full, the drum is filled as a rectangle plus left and right half-ellipses, so
            // the liquid takes on the rounded end shape.
            var _path_water_body = new GraphicsPath();
            _path_water_body.AddLine(_drum_width, _top, _length, _top);
            _path_water_body.AddLine(_path_water_body.GetLastPoint().X, 0, _path_water_body.GetLastPoint().X, _height);
            _path_water_body.AddLine(_path_water_body.GetLastPoint().X, _path_water_body.GetLastPoint().Y, _left, _height);
            _path_water_body.AddLine(_path_water_body.GetLastPoint().X, _height, _path_water_body.GetLastPoint().X, 0);
            a.Graphics.FillPath(Brushes.LightBlue, _path_water_body);

            var _path_water_left = new GraphicsPath();
            _path_water_left.AddArc(1, _top, _drum_width, _height, 270, -180);
            _path_water_left.GetLastPoint();
            a.Graphics.FillPath(Brushes.LightBlue, _path_water_left);

            var _path_water_right = new GraphicsPath();
            _path_water_right.AddArc(_length - _left - 1, 0, _drum_width, _height, 270, 180);
            _path_water_right.GetLastPoint();
            a.Graphics.FillPath(Brushes.LightBlue, _path_water_right);
        }

        // Each cover follows the outer half of an end ellipse, runs out to the clip rectangle's
        // edge, and rises to its top. FillPath closes it, so white paints over any fill outside
        // the tank ends.
        var _path_cover_right = new GraphicsPath();
        _path_cover_right.AddArc(_length - _left, 1, _drum_width, _height, 270, 180);
        _path_cover_right.AddLine(_path_cover_right.GetLastPoint().X, _path_cover_right.GetLastPoint().Y, a.ClipRectangle.Right, _path_cover_right.GetLastPoint().Y);
        _path_cover_right.AddLine(_path_cover_right.GetLastPoint().X, _path_cover_right.GetLastPoint().Y, _path_cover_right.GetLastPoint().X, a.ClipRectangle.Top);
        a.Graphics.FillPath(Brushes.White, _path_cover_right);

        var _path_cover_left = new GraphicsPath();
        _path_cover_left.AddArc(0, 1, _drum_width, _height, 270, -180);
        _path_cover_left.AddLine(_path_cover_left.GetLastPoint().X, _path_cover_left.GetLastPoint().Y, a.ClipRectangle.Left, _path_cover_left.GetLastPoint().Y);
        _path_cover_left.AddLine(_path_cover_left.GetLastPoint().X, _path_cover_left.GetLastPoint().Y, _path_cover_left.GetLastPoint().X, a.ClipRectangle.Top);
        a.Graphics.FillPath(Brushes.White, _path_cover_left);

        // Outlines come after the covers so the white never hides them. The left half-ellipse from
        // 90° ends at its top point, which then starts the body's top edge.
        var _path_tank_left = new GraphicsPath();
        _path_tank_left.AddArc(0, 0, _drum_width, _height, 90, 180);
        var _tank_left_top = _path_tank_left.GetLastPoint();
        a.Graphics.DrawPath(Pens.Black, _path_tank_left);

        var _path_tank_body = new GraphicsPath();
        _path_tank_body.AddLine(_tank_left_top.X, 0, _length, 0);
        var _tank_right_top = _path_tank_body.GetLastPoint();
        _path_tank_body.AddArc(_path_tank_body.GetLastPoint().X - _left, 0, _drum_width, _height, 270, 180);
        var _tank_right_bottom = _path_tank_body.GetLastPoint();
        _path_tank_body.AddLine(_tank_right_bottom.X, _height, _tank_left_top.X, _height);
        a.Graphics.DrawPath(Pens.Black, _path_tank_body);

        // The end rings are narrow ellipses centred at x = _left and x = _length. Their left
        // halves are drawn black and their right halves in accentPen.
        var _path_left_back = new GraphicsPath();
        _path_left_back.AddArc(_left - _right, 0, _drum_height, _height, 270, -180);
        a.Graphics.DrawPath(Pens.Black, _path_left_back);

        var _path_left_front = new GraphicsPath();
        _path_left_front.AddArc(_left - _right, 0, _drum_height, _height, 270, 180);
        a.Graphics.DrawPath(accentPen, _path_left_front);

        var _path_right_back = new GraphicsPath();
        _path_right_back.AddArc(_tank_right_top.X - _right, 0, _drum_height, _height, 270, -180);
        a.Graphics.DrawPath(Pens.Black, _path_right_back);

        var _path_right_front = new GraphicsPath();
        _path_right_front.AddArc(_tank_right_top.X - _right, 0, _drum_height, _height, 270, 180);
        a.Graphics.DrawPath(accentPen, _path_right_front);
    }


    /// <summary>
    /// Draws a drum with shallow dished top and bottom ends. c is the y of the bottom seam and d
    /// the width. The fill runs up through the bottom dish, then the cylindrical shell, then the
    /// top dish.
    /// </summary>
    private void DrawHorizontalTank(System.Windows.Forms.PaintEventArgs a, ConversionSource b, Dimension2 c, Dimension2 d)
    {
        float _drum_width = d.AsFloat();
        float _dish_height = _drum_width * 0.25f;

        // _one_area is the volume the code assigns to one dish end, from the diameter in metres
        // cubed. _difference is what remains of the capacity for the shell once two such ends are
        // removed.
        double _one_area = 0.1309 * Math.Pow(diameterInput.Convert(Measurements.LengthType.Meter), 3);

        var _capacity = Convert.ToSingle(volumeInput.Convert(Measurements.VolumeType.CubicMeters));
        var _drum_volume = b.CalculateVolume(coneHeightInput, diameterInput, cylinderLengthInput).Convert(Measurements.VolumeType.CubicMeters);

        double _difference = _drum_volume - _one_area * 2;
        float _ellipse_height = _drum_width * 0.1f;
        float _ellipse_radius = _ellipse_height / 2;
        float _dish_radius = _dish_height / 2;

        double _difference1 = 0;
        double _hold_two = 0;
        double _hold_one = 0;

        // Splits the entered volume across the three sections. For example, with _one_area 1 and a
        // capacity of 10 (so _difference is 8): 0.5 gives _hold_one 0.5; 5 gives 1 and 4; 9.5
        // gives 1, 8 and _difference1 0.5.
        if (_capacity <= _one_area)
        {
            _hold_one = _capacity;
        }
        else if (_capacity <= _difference + _one_area)
        {
            _hold_one = _one_area;
            _hold_two = _capacity - _one_area;

        }
        else
        {
            _hold_one = _one_area;
            _hold_two = _difference;
            _difference1 = _capacity - _difference - _one_area;
        }

        // The top dish is the upper half of an ellipse at y = 0. Its last point, at y =
        // _dish_height / 2, is the top seam, which is kept in _top_left.
        var _top_dish = new GraphicsPath();
        _top_dish.AddArc(0, 0, _drum_width, _dish_height, 180, 180);
        var _top_left = new PointF(0, _top_dish.GetLastPoint().Y);

        var _shell = new GraphicsPath();
        _shell.AddArc(0, _top_dish.GetLastPoint().Y - _ellipse_radius, _drum_width, _ellipse_height, 180, -180);
        var _shell_right_top = _shell.GetLastPoint();
        _shell.AddLine(_shell_right_top.X, _shell_right_top.Y, _shell_right_top.X, c.AsFloat());
        var _shell_right_bottom = _shell.GetLastPoint();

        var _bottom_dish = new GraphicsPath();
        // The left wall runs from the top seam down to c. Then the lower half of the dish ellipse,
        // centred on c, forms the bottom end.
        _bottom_dish.AddLine(0, _top_left.Y, 0, c.AsFloat());
        var _bottom_left = _bottom_dish.GetLastPoint();
        _bottom_dish.AddArc(0, _bottom_left.Y - _dish_radius, _drum_width, _dish_height, 180, -180);

        if (volumeInput.Convert(Measurements.VolumeType.CubicFeet) != 0)
        {
            float _bottom_radius = _dish_height / 2;
            float _fill_ratio = Convert.ToSingle(_hold_one / _one_area);
            float _radius2 = _drum_width / 2;
            // _liquid_height is the depth of liquid within the lower half of the bottom dish, as a
            // share of its radius. A ratio of 1 fills the half completely.
            float _liquid_height = _bottom_radius * _fill_ratio;
            // The ellipse equation gives the x where the liquid level meets the right side of the
            // dish. For example, with a width of 200, a dish radius of 25 and a ratio of 0.5, the
            // depth is 12.5 and x = 100 × √0.75 + 100 ≈ 186.6.
            float _liquid_top = Convert.ToSingle(Math.Sqrt(Math.Pow(_radius2, 2) * (1 - Math.Pow(_liquid_height - _bottom_radius, 2) / Math.Pow(_bottom_radius, 2))) + _radius2);
            // This is the angle below the horizontal of that meeting point, with Math.Atan's
            // radians scaled to degrees for AddArc. The example gives about 8.2°, so _angle_right
            // is about 163.6°. At a ratio of 1 it is 0° and the whole lower half is used.
            float _angle_b = Convert.ToSingle(Math.Atan((_bottom_radius - _liquid_height) / (_liquid_top - _radius2)) * 57.29577951308232);
            float _angle_right = 180 - 2 * _angle_b;

            using (var _path_bottom_liquid = new GraphicsPath())
            {
                // The arc runs under the dish from the left meeting point to the right one. The
                // line then closes across at the liquid level, ending at the mirrored x of 200 −
                // 186.6.
                _path_bottom_liquid.AddArc(0, _bottom_left.Y - _bottom_radius, _drum_width, _dish_height, 180 - _angle_b, -_angle_right);
                _path_bottom_liquid.AddLine(_path_bottom_liquid.GetLastPoint().X, _path_bottom_liquid.GetLastPoint().Y, _drum_width - _liquid_top, _path_bottom_liquid.GetLastPoint().Y);
                a.Graphics.FillPath(Brushes.LightBlue, _path_bottom_liquid);
            }

            if (_hold_two == 0)
            {
                using (var _path_inner_liquid = new GraphicsPath())
                {
                    // The surface ellipse spans the chord between the two meeting points. Its
                    // height is 10% of the chord, shrunk again by chord / width, so narrow
                    // surfaces look flatter. The example gives a chord of 173.2 and a height of
                    // about 15.0, centred on the level.
                    var _height_value_in = _drum_width - (_drum_width - _liquid_top) * 2;
                    var _hold = _height_value_in / _drum_width;
                    var _height_value_in_middle = _height_value_in * 0.1f * _hold;
                    _path_inner_liquid.AddArc(_drum_width - _liquid_top, _bottom_left.Y + _bottom_radius - _liquid_height - _height_value_in_middle + _height_value_in_middle / 2,
                                              _height_value_in, _height_value_in_middle, 180 - _angle_b, 360);
                    a.Graphics.DrawPath(Pens.Gray, _path_inner_liquid);
                    a.Graphics.FillPath(Brushes.LightBlue, _path_inner_liquid);
                }
            }
            else
            {
                // Sets the shell level from the rounded shell fraction. The added term equals
                // _top_left.Y minus the seam ellipse's half-height, which centres the arc on the
                // level. For example, with seams 300 apart and a fraction of 0.5, the centre falls
                // 150 below the top seam.
                float _liquid_height_p = (_bottom_left.Y - _top_left.Y) * (1 - (float)Math.Round(_hold_two / _difference, 2)) + (_dish_radius - _ellipse_radius);

                var _liquid_surface = new GraphicsPath();
                _liquid_surface.AddArc(0, _liquid_height_p, _drum_width, _ellipse_height, 180, 180);
                var _liquid_surface_last = _liquid_surface.GetLastPoint();
                a.Graphics.DrawPath(Pens.LightBlue, _liquid_surface);

                var _liquid_body = new GraphicsPath();
                _liquid_body.AddLine(0, _liquid_surface_last.Y, 0, _shell_right_bottom.Y);
                _liquid_body.AddArc(0, _shell_right_bottom.Y - _dish_radius, _drum_width, _dish_height, 180, -180);
                _liquid_body.AddLine(_shell_right_bottom.X, _shell_right_bottom.Y, _shell_right_bottom.X, _liquid_surface_last.Y);
                a.Graphics.FillPath(Brushes.LightBlue, _liquid_body);

                // If nothing reaches the top dish, the surface is a full ellipse at the shell
                // level. Otherwise the fill continues into the top dish.
                if (_difference1 == 0)
                {
                    using (var _path_surface_ellipse = new GraphicsPath())
                    {
                        _path_surface_ellipse.AddArc(0, _liquid_height_p, _drum_width, _ellipse_height, 180, 360);
                        a.Graphics.FillPath(Brushes.LightBlue, _path_surface_ellipse);
                        a.Graphics.DrawPath(Pens.Gray, _path_surface_ellipse);
                    }
                }
                else
                {
                    // The ratio is capped at 1, so _liquid_height never exceeds the dish radius.
                    // Here the depth is measured upward from the top seam.
                    _fill_ratio = Convert.ToSingle(_difference1 / _one_area);

                    if (_fill_ratio > 1)
                        _fill_ratio = 1;

                    _liquid_height = _bottom_radius * _fill_ratio;
                    // At a ratio of 1, _liquid_top equals _radius2. The division at 277 then
                    // yields infinity, and Math.Atan returns 90°, so the fill reaches the apex of
                    // the dish.
                    _liquid_top = Convert.ToSingle(Math.Sqrt(Math.Pow(_radius2, 2) * (1 - Math.Pow(_liquid_height, 2) / Math.Pow(_bottom_radius, 2))) + _radius2);
                    _angle_b = Convert.ToSingle(Math.Atan(_liquid_height / (_liquid_top - _radius2)) * 57.29577951308232);

                    using (var _path_top_liquid = new GraphicsPath())
                    {
                        // Traces the left part of the upper dish from the seam up to the level,
                        // then across, then down the right part. FillPath closes it along the
                        // seam.
                        _path_top_liquid.AddArc(0, 0, _drum_width, _dish_height, 180, _angle_b);
                        _path_top_liquid.AddLine(_path_top_liquid.GetLastPoint().X, _path_top_liquid.GetLastPoint().Y, _drum_width - _liquid_top, _path_top_liquid.GetLastPoint().Y);
                        _path_top_liquid.AddArc(0, 0, _drum_width, _dish_height, 360 - _angle_b, _angle_b);

                        a.Graphics.FillPath(Brushes.LightBlue, _path_top_liquid);
                    }

                    // This uses the same chord-scaled surface as 235. At a ratio of 1 the chord is
                    // 0 and the surface ellipse is skipped.
                    var _length_right = _drum_width - (_drum_width - _liquid_top) * 2;
                    var _left_hold = _length_right / _drum_width;
                    var _height_value_in_bottom = _length_right * 0.1f * _left_hold;

                    if (_height_value_in_bottom > 0)
                    {
                        using (var _path_top_surface = new GraphicsPath())
                        {
                            _path_top_surface.AddArc(_drum_width - _liquid_top, _top_left.Y - _liquid_height - _height_value_in_bottom + _height_value_in_bottom / 2,
                                                     _length_right, _height_value_in_bottom, 0, 360);
                            a.Graphics.DrawPath(Pens.Gray, _path_top_surface);
                            a.Graphics.FillPath(Brushes.LightBlue, _path_top_surface);
                        }
                    }
                }
            }
        }

        // Outlines come last, so they stay visible over the liquid. Seam far halves are drawn in
        // accentPen and the near half of the bottom seam in black.
        a.Graphics.DrawPath(Pens.Black, _top_dish);
        a.Graphics.DrawPath(Pens.Black, _bottom_dish);
        a.Graphics.DrawPath(Pens.Black, _shell);

        a.Graphics.DrawArc(accentPen, 0, _top_left.Y - _ellipse_radius, _drum_width, _ellipse_height, 180, 180);
        a.Graphics.DrawArc(accentPen, 0, _bottom_left.Y - _ellipse_radius, _drum_width, _ellipse_height, 180, 180);
        a.Graphics.DrawArc(System.Drawing.Pens.Black, 0, _bottom_left.Y - _ellipse_radius, _drum_width, _ellipse_height, 180, -180);
    }
}
