/*
 * Reads a G-code text file and turns it into 3D preview geometry that OpenGL draws. LoadFile makes
 * two passes. The first parses every line into a GCodeShort and tags its layer and head. It also
 * decides the mode: a file with no new-layer marker becomes an NC file. The second pass replays
 * the records through the Add*ToSegment methods, which share the modal position, offsets and
 * bounds held in fields. Lines become per-head GCodePath lists in print mode, or flat line and
 * travel lists in NC mode. Arcs, circles and spirals are cut into short chords. Reduce then merges
 * each head's paths. On first draw the geometry is uploaded to GPU buffers once, and Dispose frees
 * it.
 */
namespace SurferBuddy.ActionObjects
{
    using OpenTK;
    using OpenTK.Graphics.OpenGL;
    using SurferBuddy.PreviewControls;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Preview object for G-code. It holds the parsed records, the per-head extrusion paths, the NC
    /// line and travel lists, the modal position and offset state, and the GL buffer names built
    /// from them.
    /// </summary>
    internal class GCodeActionObject : ActionObject
    {
        #region Constructors (2)

        public GCodeActionObject()
        {
            this.Type = OBJECT_TYPE.GCODE;
            // One slot per head, MaxExtruder in all. Every head slot gets an empty list, so
            // later code can index segments by head without a null check.
            this.segments = new LinkedList<GCodePath>[MaxExtruder];
            this.seglines = new List<GcodeSegLine>();
            for (int i = 0; i < MaxExtruder; i++)
            {
                this.segments[i] = new LinkedList<GCodePath>();
                this.seglines.Add(new GcodeSegLine());
            }
            // With hasBuf false, the first call to PrepareDrawObjectForGLBuffer uploads the
            // geometry. After that the buffers are reused.
            this.hasBuf = false;
        }

        #endregion Constructors

        #region Methods (17)

        /// <summary>
        /// Returns the polar angle of (x, y) in radians in [0, 2π), or in degrees when deg is true.
        /// Atan(y/x) alone only covers ±90°, so each quadrant shifts it. Quadrants 2 and 3 add π
        /// and quadrant 4 adds 2π. Example: (-1, -1) gives Atan(1) = π/4, plus π, which is 5π/4, or
        /// 225° with deg set. The origin matches no branch and returns 0.
        /// </summary>
        public static float AngleFromPoint(float x, float y, bool deg)
        {
            float returnvalue = 0.0F;
            if ((x > 0.0F) && (y > 0.0F))
            {
                returnvalue = (float)Math.Atan(y / x);
            }
            else if ((x < 0.0F) && (y > 0.0F))
            {
                returnvalue = (float)(Math.Atan(y / x) + Math.PI);
            }
            else if ((x < 0.0F) && (y < 0.0F))
            {
                returnvalue = (float)(Math.Atan(y / x) + Math.PI);
            }
            else if ((x > 0.0F) && (y < 0.0F))
            {
                returnvalue = (float)(Math.Atan(y / x) + (2 * Math.PI));
            }
            // Points on an axis never match the strict quadrant tests, so they get exact values
            // here instead of a division by a zero x.
            if ((x > 0.0F) && (y == 0.0F))
            {
                returnvalue = 0.0F;
            }
            else if ((x == 0.0F) && (y > 0.0F))
            {
                returnvalue = (float)Math.PI * 0.5f;
            }
            else if ((x < 0.0F) && (y == 0.0F))
            {
                returnvalue = (float)Math.PI;
            }
            else if ((x == 0.0F) && (y < 0.0F))
            {
                returnvalue = (float)Math.PI * 1.5f;
            }
            if ((deg))
            {
                // Multiplies by 180/π to turn the radian result into degrees.
                returnvalue = (float)(returnvalue * 57.29577951308232);
            }
            return returnvalue;
        }

        /// <summary>
        /// Approximates a clockwise or counter-clockwise arc record with straight GCodeLine chords
        /// appended to ncLines. The centre is the last position plus I/J, and angles are worked in
        /// degrees. The method advances LastGcodeX/Y/Z to the arc end, adds to RegularMoveLength
        /// and PrintTime, and widens the bounding box with each chord end.
        /// </summary>
        public void AddArcToSegment(GCodeShort GS, float velocity)
        {
            float desiredz = 0;

            float angle = 0.0F;
            float desiredAngle = 0.0F;
            float circleAngle = 0.0F;
            float radius = 0.0F;

            float x = LastGcodeX;
            float y = LastGcodeY;
            float i = 0.0F;
            float j = 0.0F;

            int numPoints = 0;

            float circlePercent;
            float radiansPercent;

            float oldx, oldy, oldz, newx, newy, newz;

            // desiredz is the total Z change across the arc. It is zero when the record carries no
            // Z, so the arc then stays flat.
            desiredz = GS.z - LastGcodeZ;

            if (GS.hasZ == false)
            {
                desiredz = 0;
            }
            if (GS.hasX)
            {
                x = GS.x;
            }
            if (GS.hasY)
            {
                y = GS.y;
            }
            if (GS.hasI)
            {
                i = GS.i;
            }
            if (GS.hasJ)
            {
                j = GS.j;
            }
            // The centre comes from the last position plus the I/J offsets, and the radius is the
            // length of (I, J). Example: last (10, 0) with I = -10, J = 0 gives centre (0, 0) and
            // radius 10.
            float cx = LastGcodeX + i;
            float cy = LastGcodeY + j;

            float deltax = x - cx;
            float deltay = y - cy;
            radius = (float)Math.Sqrt(i * i + j * j);
            // The start angle points from the centre back to the current point, hence the negated
            // I/J. The end angle points from the centre to the target. In the example above the
            // start is (10, 0), which is 0°.
            angle = AngleFromPoint(i * -1.0F, j * -1.0F, true);
            desiredAngle = AngleFromPoint(deltax, deltay, true);
            // Clockwise sweeps are made negative. Example: start 0° and end 90° gives -90, wrapped
            // to 270, then negated to -270. If the target equals the start point, the arc is a
            // full -360° circle.
            if (GS.compressedCommand == (int)oldGCODE_COMMAND.CWARC)//DIR == CW
            {
                if (LastGcodeX == x && LastGcodeY == y)
                {
                    desiredAngle = angle;
                    circleAngle = -360.0f;
                }
                else
                {
                    circleAngle = angle - desiredAngle;
                    if (circleAngle < 0.0f) circleAngle += 360;
                    circleAngle *= -1.0f;
                    circleAngle %= 360;
                }
            }
            else//DIR = CCW
            {
                // Counter-clockwise sweeps are end minus start, wrapped to be positive. Example:
                // start 90° and end 0° gives -90 + 360 = 270. A target equal to the start point
                // gives a full 360°.
                if (LastGcodeX == x && LastGcodeY == y)
                {
                    desiredAngle = angle;
                    circleAngle = 360.0F;
                }
                else
                {
                    circleAngle = desiredAngle - angle;
                    if (circleAngle < 0.0f) circleAngle += 360;
                }
            }



            // With a Z change and a P value, the whole turns |desiredz / P|, truncated, are added
            // to the sweep as 360° each. Example: desiredz 10 and P 3 add 3 × 360 = 1080°.
            if (desiredz != 0 && GS.hasP)
            {
                int zDif = Math.Abs((int)((desiredz) / GS.p));
                if (zDif > 0)
                    circleAngle += zDif * 360;
            }


            // The chord count is |radius × sweep| / 20, truncated. Example: radius 10 with a 90°
            // sweep gives 900 / 20 = 45 chords.
            int numberOfCurveSegmentsToCreate = (int)(((float)Math.Abs((radius * circleAngle)) / 20.0f));

            // Without P the count is capped at 100. An S value then replaces the computed count
            // outright.
            if (GS.hasP == false && numberOfCurveSegmentsToCreate > 100)
            {
                numberOfCurveSegmentsToCreate = 100;
            }
            if (GS.hasS)
            {
                numberOfCurveSegmentsToCreate = (int)GS.s;
            }
            else
            {
                // Without S, fewer than two chords means the arc is drawn as one straight line to
                // the target. The position is updated and the method returns early, leaving the
                // bounding box unchanged on this path.
                if (numberOfCurveSegmentsToCreate < 2)///course is straight line
                {
                    oldx = LastGcodeX + G92OffsetX;
                    oldy = LastGcodeY + G92OffsetY;
                    oldz = LastGcodeZ + G92OffsetZ;
                    if (GS.hasX)
                    {
                        LastGcodeX = GS.x;
                    }
                    if (GS.hasY)
                    {
                        LastGcodeY = GS.y;
                    }
                    if (GS.hasZ)
                    {
                        LastGcodeZ = GS.z;
                    }
                    newx = LastGcodeX + G92OffsetX;
                    newy = LastGcodeY + G92OffsetY;
                    newz = LastGcodeZ + G92OffsetZ;
                    double dist = Math.Sqrt((newx - oldx) * (newx - oldx) + (newy - oldy) * (newy - oldy) + (newz - oldz) * (newz - oldz));
                    GCodeLine GL = new GCodeLine();
                    GL.fline = GS.LineNumber;
                    GL.p1.X = oldx;
                    GL.p1.Y = oldy;
                    GL.p1.Z = oldz;
                    GL.p2.X = newx;
                    GL.p2.Y = newy;
                    GL.p2.Z = newz;
                    GL.dist = dist;
                    GL.velocity = velocity;
                    this.ncLines.Add(GL);
                    this.RegularMoveLength += dist;
                    this.PrintTime += dist / velocity;
                    return;
                }
                // Any arc that is not drawn straight gets at least five chords.
                if (numberOfCurveSegmentsToCreate < 5)
                {
                    numberOfCurveSegmentsToCreate = 5;
                }

            }


            // circlePercent is the sweep per chord. circleAngle becomes the angle of the first
            // chord's end point, and desiredz becomes the Z rise per chord. Example: -270° over 45
            // chords gives -6° per chord.
            circlePercent = circleAngle / numberOfCurveSegmentsToCreate;
            circleAngle = angle + circlePercent;
            //circleAngle is now the start of the arc, desiredAngle is the end
            desiredz = desiredz / numberOfCurveSegmentsToCreate;
            numPoints = numberOfCurveSegmentsToCreate;
            for (int step = 0; step < numPoints; step++)
            {
                // Each chord runs from the stored position to the point on the circle at
                // circleAngle. Its end Z is the current LastGcodeZ, which is raised only after the
                // chord is emitted.
                radiansPercent = circleAngle / 57.29578f;//(180.0f/(float)M_PI);


                deltax = (float)(radius * Math.Cos(radiansPercent));
                deltay = (float)(radius * Math.Sin(radiansPercent));
                oldx = LastGcodeX + G92OffsetX;
                oldy = LastGcodeY + G92OffsetY;
                oldz = LastGcodeZ + G92OffsetZ;

                // LastGcodeX/Y are kept without the G92 offset. The offset is added only to the
                // emitted points.
                LastGcodeX = cx + deltax;
                LastGcodeY = cy + deltay;

                newx = (LastGcodeX) + G92OffsetX;
                newy = (LastGcodeY) + G92OffsetY;
                newz = (LastGcodeZ + G92OffsetZ);

                double dist = Math.Sqrt((newx - oldx) * (newx - oldx) + (newy - oldy) * (newy - oldy) + (newz - oldz) * (newz - oldz));

                GCodeLine GL = new GCodeLine();
                GL.fline = GS.LineNumber;
                GL.p1.X = oldx;
                GL.p1.Y = oldy;
                GL.p1.Z = oldz;
                GL.p2.X = newx;
                GL.p2.Y = newy;
                GL.p2.Z = newz;
                GL.dist = dist;
                // Chords record Currentvelocity and add dist / 100 to PrintTime. The velocity
                // parameter is not used for them.
                GL.velocity = Currentvelocity;
                this.ncLines.Add(GL);
                this.RegularMoveLength += dist;
                this.PrintTime += dist / 100;

                circleAngle += circlePercent;
                LastGcodeZ += desiredz;
                // The modulo keeps the angle between -360 and 360. Negative values still work with
                // Cos/Sin.
                circleAngle %= 360.0f;
                // The bounding box is widened in offset coordinates, one chord end at a time.
                this.XMin = this.XMin < newx ? this.XMin : newx;
                this.YMin = this.YMin < newy ? this.YMin : newy;
                this.ZMin = this.ZMin < newz ? this.ZMin : newz;

                this.XMax = this.XMax > newx ? this.XMax : newx;
                this.YMax = this.YMax > newy ? this.YMax : newy;
                this.ZMax = this.ZMax > newz ? this.ZMax : newz;

            }
        }

        /// <summary>
        /// Draws the circle at the current Z by passing LastGcodeZ as the target Z.
        /// </summary>
        public void AddCircleToSegment(GCodeShort GS, float CenterX, float CenterY, float Diameter, float velocity)
        {
            AddCircleToSegment(GS, CenterX, CenterY, this.LastGcodeZ, Diameter, velocity);
        }

        /// <summary>
        /// Draws 36 chords of 10° around the centre, starting at angle 0, which is centre +
        /// (radius, 0). Every chord starts at LastGcodeZ and ends at desiredZ, so a Z difference
        /// makes each chord a separate ramp rather than one continuous rise. LastGcodeX/Y/Z are not
        /// changed. The chords go to ncLines, and PrintTime uses the given velocity.
        /// </summary>
        public void AddCircleToSegment(GCodeShort GS, float CenterX, float CenterY, float desiredZ, float Diameter, float velocity)
        {
            float Radius = Diameter / 2.0f;
            float RadToDegree = 57.29578f;
            float CircleAngle = 0.0f;
            float deltax = 0;
            float deltay = 0;
            // 360 × 0.1 truncates to 36 chords, and 36 × 10° covers exactly one turn.
            int numberOfCurveSegmentsToCreate = (int)(360 * 0.1f);
            float Theta = 10.0f;
            float oldx, oldy, oldz, newx, newy, newz, radiansPercent;

            int numPoints = numberOfCurveSegmentsToCreate;
            for (int step = 0; step < numPoints; step++)
            {
                radiansPercent = CircleAngle / RadToDegree;//(180.0f/(float)M_PI);

                deltax = (float)(Radius * Math.Cos(radiansPercent));
                deltay = (float)(Radius * Math.Sin(radiansPercent));
                // The chord's start point is recomputed from the current angle. Its end point uses
                // the angle advanced by Theta.
                oldx = CenterX + deltax + G92OffsetX;
                oldy = CenterY + deltay + G92OffsetY;
                oldz = this.LastGcodeZ + G92OffsetZ;

                CircleAngle += Theta;
                CircleAngle %= 360.0f;

                radiansPercent = CircleAngle / RadToDegree;//(180.0f/(float)M_PI);
                deltax = (float)(Radius * Math.Cos(radiansPercent));
                deltay = (float)(Radius * Math.Sin(radiansPercent));
                newx = CenterX + deltax + G92OffsetX;
                newy = CenterY + deltay + G92OffsetY;
                newz = desiredZ + G92OffsetZ;


                double dist = Math.Sqrt((newx - oldx) * (newx - oldx) + (newy - oldy) * (newy - oldy) + (newz - oldz) * (newz - oldz));

                GCodeLine GL = new GCodeLine();
                GL.fline = GS.LineNumber;
                GL.p1.X = oldx;
                GL.p1.Y = oldy;
                GL.p1.Z = oldz;
                GL.p2.X = newx;
                GL.p2.Y = newy;
                GL.p2.Z = newz;
                GL.dist = dist;
                GL.velocity = velocity;
                this.ncLines.Add(GL);
                this.RegularMoveLength += dist;
                this.PrintTime += dist / velocity;

            }
            // Bounds come from centre ± radius, not from the chord points, so the whole circle is
            // covered. Z bounds use LastGcodeZ only.
            this.XMax = this.XMax > CenterX + G92OffsetX + Radius ? this.XMax : CenterX + G92OffsetX + Radius;
            this.XMin = this.XMin < CenterX + G92OffsetX - Radius ? this.XMin : CenterX + G92OffsetX - Radius;

            this.YMax = this.YMax > CenterY + G92OffsetY + Radius ? this.YMax : CenterY + G92OffsetY + Radius;
            this.YMin = this.YMin < CenterY + G92OffsetY - Radius ? this.YMin : CenterY + G92OffsetY - Radius;

            this.ZMax = this.ZMax > LastGcodeZ + G92OffsetZ ? this.ZMax : LastGcodeZ + G92OffsetZ;
            this.ZMin = this.ZMin < LastGcodeZ + G92OffsetZ ? this.ZMin : LastGcodeZ + G92OffsetZ;
        }

        /// <summary>
        /// Handles one straight move. Old and new points are taken in offset coordinates, and a
        /// missing axis keeps its last value. A rapid move is recorded as a GCodeTravel. In print
        /// mode the move starts or extends a GCodePath for the current head. In NC mode a feed move
        /// becomes a GCodeLine. Afterwards the modal position, E, line and layer are stored, and
        /// the bounds grow for non-rapid moves.
        /// </summary>
        public void AddLineToSegment(GCodeShort GS, bool IsRapidMove, float velocity, bool bForceAdd = false, bool IsPolygon = true)
        {
            GS.GetString(1, 1, 1);
            float newx, newy, newz, newe;

            float oldx = LastGcodeX + G92OffsetX;
            float oldy = LastGcodeY + G92OffsetY;
            float oldz = LastGcodeZ + G92OffsetZ;

            newx = GS.hasX ? GS.x + G92OffsetX : (LastGcodeX + G92OffsetX);
            newy = GS.hasY ? GS.y + G92OffsetY : (LastGcodeY + G92OffsetY);
            newz = GS.hasZ ? GS.z + G92OffsetZ : (LastGcodeZ + G92OffsetZ);
            // A record without E counts as E = 0. This matters for the retraction test below.
            newe = GS.hasE ? GS.e : 0;

            double dist = Math.Sqrt((newx - oldx) * (newx - oldx) + (newy - oldy) * (newy - oldy) + (newz - oldz) * (newz - oldz));
            // Moves shorter than 0.00001 count as zero length. They add no travel and no new path.
            bool distZero = dist < 0.00001;
            // CurrentHeadNumber is kept below MaxExtruder by LoadFile, so this index stays inside
            // segments.
            LinkedList<GCodePath> Head = this.segments[CurrentHeadNumber];

            if (IsRapidMove)
            {
                if (distZero)
                    return;
                GCodeTravel travelM = new GCodeTravel();
                travelM.fline = GS.LineNumber;
                travelM.p1.X = LastGcodeX + G92OffsetX;
                travelM.p1.Y = LastGcodeY + G92OffsetY;
                travelM.p1.Z = LastGcodeZ + G92OffsetZ;
                travelM.p2.X = GS.hasX ? GS.x + G92OffsetX : LastGcodeX + G92OffsetX;
                travelM.p2.Y = GS.hasY ? GS.y + G92OffsetY : LastGcodeY + G92OffsetY;
                travelM.p2.Z = GS.hasZ ? GS.z + G92OffsetZ : LastGcodeZ + G92OffsetZ;
                travelM.dist = dist;
                travelM.layer = GS.layer;
                this.travelMoves.Add(travelM);
                this.RapidMoveLength += dist;
                // Travel time is dist / 100 whatever velocity is passed.
                this.PrintTime += (dist / 100);
            }
            if (!IsNCFile)
            {
                // A new path starts when the head has none, when the caller forces it, when E
                // drops below the last E, on a rapid move, or on a Z change. Example: E going from
                // 5 to 4 starts a new path. Any other move extends the last path.
                if ((Head.Count == 0 | bForceAdd | newe < LastGcodeE | IsRapidMove) || ((newz != oldz) && !IsNCFile))
                {
                    if ((distZero == false))
                    {
                        GCodePath path = new GCodePath();
                        // A forced start with a head other than 4 seeds the path with the old
                        // point and the previous line and layer. It then appends the new point, so
                        // the segment that led into this move is kept.
                        if ((bForceAdd && CurrentHeadNumber != 4))
                        {
                            path.Add(new Vector3(oldx, oldy, oldz), newe, 0.0, velocity, LastLayer, LastLineNumber);
                            Head.AddLast(path);
                            Head.Last.Value.Add(new Vector3(newx, newy, newz), newe, RegularMoveLength, velocity, GS.layer, GS.LineNumber);
                        }
                        else
                        {
                            // Otherwise the path starts with the new point only. If the last
                            // path's last point list holds a single point, that path is dropped
                            // first so that repeated starts leave no one-point stubs.
                            path.Add(new Vector3(newx, newy, newz), newe, 0.0F, velocity, GS.layer, GS.LineNumber);
                            if (Head.Count > 0 && Head.Last.Value.pointsLists.Count > 0 && Head.Last.Value.pointsLists.Last.Value.Count == 1)
                            {
                                Head.RemoveLast();
                            }
                            Head.AddLast(path);
                        }
                    }
                }
                else
                {
                    // In print mode, only this continuing branch adds to RegularMoveLength and
                    // PrintTime, using Currentvelocity. Head.Last is non-null here because an
                    // empty head always takes the branch above.
                    this.RegularMoveLength += dist;
                    this.PrintTime += (dist / this.Currentvelocity);
                    if (!IsRapidMove && !distZero)
                        Head.Last.Value.Add(new Vector3(newx, newy, newz), newe, RegularMoveLength, velocity, GS.layer, GS.LineNumber);
                }
            }
            else
            {
                // In NC mode only feed moves become GCodeLines, because rapid moves were already
                // stored as travel above.
                if (!IsRapidMove)
                {
                    GCodeLine GL = new GCodeLine();
                    GL.fline = GS.LineNumber;
                    GL.p1.X = LastGcodeX + G92OffsetX;
                    GL.p1.Y = LastGcodeY + G92OffsetY;
                    GL.p1.Z = LastGcodeZ + G92OffsetZ;
                    GL.p2.X = GS.hasX ? GS.x + G92OffsetX : LastGcodeX + G92OffsetX;
                    GL.p2.Y = GS.hasY ? GS.y + G92OffsetY : LastGcodeY + G92OffsetY;
                    GL.p2.Z = GS.hasZ ? GS.z + G92OffsetZ : LastGcodeZ + G92OffsetZ;
                    GL.dist = dist;
                    GL.velocity = velocity;
                    this.ncLines.Add(GL);
                    this.RegularMoveLength += dist;
                    this.PrintTime += (dist / 100);
                }
            }

            // The modal position is stored without offsets. LastGcodeE falls to 0 when the record
            // has no E, so the next extruding move is compared against 0.
            LastGcodeX = GS.hasX ? GS.x : LastGcodeX;
            LastGcodeY = GS.hasY ? GS.y : LastGcodeY;
            LastGcodeZ = GS.hasZ ? GS.z : LastGcodeZ;
            LastGcodeE = GS.hasE ? GS.e : 0;
            LastLineNumber = GS.LineNumber;
            LastLayer = GS.layer;

            // Rapid moves are left out of the bounding box, so it covers only the work itself.
            if (!IsRapidMove)
            {
                XMin = XMin < newx ? XMin : newx;
                YMin = YMin < newy ? YMin : newy;
                ZMin = ZMin < newz ? ZMin : newz;

                XMax = XMax > newx ? XMax : newx;
                YMax = YMax > newy ? YMax : newy;
                ZMax = ZMax > newz ? ZMax : newz;
            }
        }

        /// <summary>
        /// Draws a four-turn helix: 36 × 4 = 144 chords of 10° each around the centre. Z runs
        /// linearly from LastGcodeI + G92OffsetZ to desiredZ + G92OffsetZ. Example: LastGcodeI 5,
        /// desiredZ 1 and offset 0 step Z by -4/144 per chord, from 5 down to 1. The chords go to
        /// ncLines, and the modal position is not changed.
        /// </summary>
        public void AddSpiralToSegment(GCodeShort GS, float CenterX, float CenterY, float desiredZ, float Diameter, float velocity)
        {
            float Radius = Diameter / 2.0f;
            float RadToDegree = 57.29578f;

            float CircleAngle = 0.0f;
            float deltax = 0;
            float deltay = 0;
            int numberOfCurveSegmentsToCreate = 36;
            int step;
            float Theta = 10.0f;

            float spiralZ = 0;
            float oldx, oldy, oldz, newx, newy, newz, radiansPercent;

            // spiralZ is the Z height along the spiral; the angle is CircleAngle. Z starts at
            // LastGcodeI plus the Z offset.
            spiralZ = LastGcodeI + G92OffsetZ;
            float desiredZ_Offset = desiredZ - LastGcodeI;
            numberOfCurveSegmentsToCreate *= 4;
            int numPoints = numberOfCurveSegmentsToCreate;
            float zStep = desiredZ_Offset / numPoints;

            for (step = 0; step < numPoints; step++)
            {
                radiansPercent = CircleAngle / RadToDegree;//(180.0f/(float)M_PI);
                deltax = (float)(Radius * Math.Cos(radiansPercent));
                deltay = (float)(Radius * Math.Sin(radiansPercent));

                oldx = CenterX + deltax + G92OffsetX;
                oldy = CenterY + deltay + G92OffsetY;
                oldz = spiralZ;
                spiralZ += zStep;

                CircleAngle += Theta;
                CircleAngle %= 360.0f;

                radiansPercent = CircleAngle / RadToDegree;//(180.0f/(float)M_PI);
                deltax = (float)(Radius * Math.Cos(radiansPercent));
                deltay = (float)(Radius * Math.Sin(radiansPercent));
                newx = CenterX + deltax + G92OffsetX;
                newy = CenterY + deltay + G92OffsetY;
                newz = spiralZ;


                double dist = Math.Sqrt((newx - oldx) * (newx - oldx) + (newy - oldy) * (newy - oldy) + (newz - oldz) * (newz - oldz));

                GCodeLine GL = new GCodeLine();
                GL.fline = GS.LineNumber;
                GL.p1.X = oldx;
                GL.p1.Y = oldy;
                GL.p1.Z = oldz;
                GL.p2.X = newx;
                GL.p2.Y = newy;
                GL.p2.Z = newz;
                GL.dist = dist;
                GL.velocity = velocity;
                this.ncLines.Add(GL);
                this.RegularMoveLength += dist;
                this.PrintTime += dist / velocity;

            }
            // X/Y bounds are the centre ± half the diameter. Z bounds come from LastGcodeI and
            // desiredZ.
            this.XMax = this.XMax > CenterX + G92OffsetX + (Diameter / 2.0f) ? this.XMax : CenterX + G92OffsetX + (Diameter / 2.0f);
            this.XMin = this.XMin < CenterX + G92OffsetX - (Diameter / 2.0f) ? this.XMin : CenterX + G92OffsetX - (Diameter / 2.0f);

            this.YMax = this.YMax > CenterY + G92OffsetY + (Diameter / 2.0f) ? this.YMax : CenterY + G92OffsetY + (Diameter / 2.0f);
            this.YMin = this.YMin < CenterY + G92OffsetY - (Diameter / 2.0f) ? this.YMin : CenterY + G92OffsetY - (Diameter / 2.0f);

            this.ZMax = this.ZMax > LastGcodeI + G92OffsetZ ? this.ZMax : LastGcodeI + G92OffsetZ;
            this.ZMin = this.ZMin < desiredZ - LastGcodeI ? this.ZMin : desiredZ - LastGcodeI;
        }

        /// <summary>
        /// Draws the object under its own transform inside a push/pop pair, so the caller's matrix
        /// is restored. In the fixed pipeline the last call applies first: vertices are scaled,
        /// rotated about X, then Y, then Z, and finally translated. GPU buffers are built before
        /// any draw. Print mode draws each head's paths in that head's colour. NC mode draws the
        /// lines in fuchsia plus the travel moves. The bounding box is drawn only when BorderView
        /// is set.
        /// </summary>
        public override void Add3DVectorsToGL(RenderSettings renderSettings)
        {
            GL.Enable(EnableCap.CullFace);
            GL.PushMatrix();

            GL.Translate(xOffset, yOffset, zOffset);
            GL.Rotate(zRotation, Vector3.UnitZ);
            GL.Rotate(yRotation, Vector3.UnitY);
            GL.Rotate(xRotation, Vector3.UnitX);
            GL.Scale(xScale, yScale, zScale);


            // This must run before the draw calls, because they read the buffer names and counts
            // it fills in.
            this.PrepareDrawObjectForGLBuffer();

            if (IsNCFile == false)
            {
                for (int i = 0; i < GCodeActionObject.MaxExtruder; i++)
                {
                    // Heads 0 to MaxExtruder-1 index the colour array. It has more entries than
                    // that, so every head has a colour.
                    Color colorToUse = HeadFilamentColors[i];

                    var Head = this.segments[i];
                    foreach (var d in Head)
                    {
                        this.drawSegment(d, colorToUse);
                    }
                }
            }
            else
            {
                this.drawNcLine(Color.Fuchsia);
            }
            if (IsNCFile)
            {
                this.drawMoves();
            }
            if (renderSettings.BorderView)
            {
                this.DrawBoundingBox();
            }
            GL.PopMatrix();
        }

        /// <summary>
        /// Releases everything the object built. It clears the parsed records and layer list, frees
        /// and removes each path, disposes the per-head seglines, deletes the GL buffers that exist
        /// and zeroes the counts. The GL calls need the object's GL context current on this thread.
        /// Any exception is swallowed, so cleanup can stop part way.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                this.ListGcodeShorts.Clear();
                this.ListLayerNumbers.Clear();
                for (int i = 0; i < MaxExtruder; i++)
                {
                    foreach (GCodePath p in this.segments[i])
                    {
                        p.Free();
                    }
                    this.segments[i].Clear();

                    this.seglines[i].Dispose();
                }
                this.totalDist = 0;
                if (this.hasTravelBuf)
                    GL.DeleteBuffers(2, this.travelBuf);
                if (this.hasNcBuf)
                    GL.DeleteBuffers(2, this.ncBuf);
                this.hasTravelBuf = false;
                this.travelMoves.Clear();
                this.travelMovesBuffered = 0;
                this.hasNcBuf = false;
                this.ncLines.Clear();
                this.ncLinesBuffered = 0;
                // A forced collection with finalizers reclaims the large freed lists at once.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Draws the uploaded travel moves as dark-grey lines one pixel wide. Ambient, diffuse and
        /// specular are black, and the grey is set as emission, so lighting does not change the
        /// colour. Two indices are drawn per buffered move. Emission is then set back to black
        /// (MatAmbient is 0,0,0,1) so later draws are not tinted.
        /// </summary>
        public void drawMoves()
        {
            float[] MatSpecular = new float[4];
            float[] MatAmbient = new float[4];
            float[] MatDiffuse = new float[4];
            MatSpecular[0] = 0;
            MatSpecular[1] = 0;
            MatSpecular[2] = 0;
            MatSpecular[3] = 1;
            MatAmbient[0] = 0;
            MatAmbient[1] = 0;
            MatAmbient[2] = 0;
            MatAmbient[3] = 1;
            MatDiffuse[0] = Color.DarkGray.R / 255.0f;
            MatDiffuse[1] = Color.DarkGray.G / 255.0f;
            MatDiffuse[2] = Color.DarkGray.B / 255.0f;
            MatDiffuse[3] = 1;

            GL.LineWidth(1);
            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.AmbientAndDiffuse, MatAmbient);
            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Specular, MatSpecular);
            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Emission, MatDiffuse);
            GL.EnableClientState(ArrayCap.VertexArray);
            GL.BindBuffer(BufferTarget.ArrayBuffer, this.travelBuf[0]);
            GL.VertexPointer(3, VertexPointerType.Float, 0, 0);
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, this.travelBuf[1]);
            // travelMovesBuffered is set by prepareBufferMoves. Before that it is 0 and nothing is
            // drawn.
            GL.DrawElements(BeginMode.Lines, this.travelMovesBuffered * 2, DrawElementsType.UnsignedInt, 0);
            GL.DisableClientState(ArrayCap.VertexArray);
            GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Emission, MatAmbient);
        }

        /// <summary>
        /// Draws the uploaded NC lines two pixels wide. The given colour is set as both
        /// ambient/diffuse and emission, with white specular, so the lines keep the colour under
        /// any light. Emission is reset to black afterwards.
        /// </summary>
        public void drawNcLine(Color color)
        {
            float[] MatSpecular = new float[4];
            MatSpecular[0] = color.R / 255.0f;
            MatSpecular[1] = color.G / 255.0f;
            MatSpecular[2] = color.B / 255.0f;
            MatSpecular[3] = 1;

            GL.LineWidth(2);

            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.AmbientAndDiffuse, MatSpecular);
            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Specular, new float[] { 1.0f, 1.0f, 1.0f, 1.0f });
            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Emission, MatSpecular);

            GL.LineWidth(2);


            GL.EnableClientState(ArrayCap.VertexArray);
            GL.BindBuffer(BufferTarget.ArrayBuffer, this.ncBuf[0]);
            GL.VertexPointer(3, VertexPointerType.Float, 0, 0);
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, this.ncBuf[1]);
            GL.DrawElements(BeginMode.Lines, 2 * this.ncLinesBuffered, DrawElementsType.UnsignedInt, 0);
            GL.DisableClientState(ArrayCap.VertexArray);
            GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Emission, Color.Black);
        }

        /// <summary>
        /// Draws one path's quads from its three buffers: buf[0] vertices, buf[1] normals and
        /// buf[2] indices. The element count is path.elementsLength. These are filled by the path's
        /// UpdateVBO through prepareBufferSegment. Both client states are disabled again so later
        /// draws do not read stale arrays.
        /// </summary>
        public void drawSegment(GCodePath path, Color color)
        {
            float[] colorarray = new float[4];
            colorarray[0] = color.R / 255.0f;
            colorarray[1] = color.G / 255.0f;
            colorarray[2] = color.B / 255.0f;
            colorarray[3] = 1.0f;
            float[] specularcolor = new float[] { 1.0f, 1.0f, 1.0f, 1.0f };

            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.AmbientAndDiffuse, colorarray);
            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Specular, specularcolor);

            GL.EnableClientState(ArrayCap.VertexArray);
            GL.BindBuffer(BufferTarget.ArrayBuffer, path.buf[0]);
            GL.VertexPointer(3, VertexPointerType.Float, 0, 0);

            GL.EnableClientState(ArrayCap.NormalArray);
            GL.BindBuffer(BufferTarget.ArrayBuffer, path.buf[1]);
            GL.NormalPointer(NormalPointerType.Float, 0, 0);
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, path.buf[2]);
            GL.DrawElements(BeginMode.Quads, path.elementsLength, DrawElementsType.UnsignedInt, 0);
            GL.DisableClientState(ArrayCap.NormalArray);
            GL.DisableClientState(ArrayCap.VertexArray);
            GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
        }

        /// <summary>
        /// Loads and interprets a G-code file. Pass one parses each line, marks M30, counts layers
        /// and notes which heads appear. The mode is then fixed. Pass two replays the records in
        /// order, keeping feed, diameter and head as modal values and sending each command to the
        /// matching geometry method. Reduce then merges the paths. Any exception, or a helix
        /// without J, makes the method return false.
        /// </summary>
        public override bool LoadFile(string szpath)
        {
            try
            {

                StreamReader fr = new StreamReader(szpath, Encoding.ASCII);
                this.ListGcodeShorts.Clear();
                int CurrentLine = 0;
                int CurrentLayer = 0;
                bool IsFirstLayer = true;
                string line;
                float CircleDiameter = 0;
                float FeedPerSecond = 0;
                bool isNew = false;
                while ((line = fr.ReadLine()) != null)
                {
                    GCodeShort GS = new GCodeShort(line);
                    // The M30 test looks at the raw line before parsing and needs it at the very
                    // start of the line.
                    if ((line.StartsWith("M30")))//endofprint
                    {
                        this.IsM30Code = true;
                    }
                    GS.parse(PARSE_MODE.GCODE);
                    // The first marker keeps layer 0 and each later marker adds one. Lines before
                    // the first marker are also layer 0. Example: three markers give layers 0, 1
                    // and 2, and LayerCounter ends at 2.
                    if ((GS.NewLayer))
                    {
                        if (IsFirstLayer == false)
                        {
                            CurrentLayer++;
                        }
                        IsFirstLayer = false;
                        this.ListLayerNumbers.Add(CurrentLine);
                    }
                    GS.layer = CurrentLayer;
                    if ((GS.hasheadnumber))
                    {
                        // HeadsUsed has 15 slots and is indexed by HEADINDEX as parsed.
                        this.HeadsUsed[GS.HEADINDEX] = true;
                    }
                    this.ListGcodeShorts.Add(GS);
                }
                // A file with no layer marker is treated as an NC file. The mode must be set
                // before pass two, because AddLineToSegment branches on it.
                if (ListLayerNumbers.Count > 0)
                {
                    this.IsNCFile = false;
                }
                else
                {
                    this.IsNCFile = true;
                }

                foreach (GCodeShort GS in this.ListGcodeShorts)
                {

                    if ((GS.hasF))
                    {
                        // F is taken as per minute and turned into per second. It stays in force
                        // until the next F. Example: F1200 gives 20.
                        FeedPerSecond = GS.f / 60.0F;
                    }
                    if ((GS.hasD))
                    {
                        // D stays in force for later circle and helix commands.
                        CircleDiameter = GS.d;
                    }
                    if ((GS.hasHeadNumber))
                    {
                        if (this.CurrentHeadNumber != GS.HEADINDEX)
                        {
                            // A head index of MaxExtruder or more falls back to head 0, so
                            // segments is never indexed past its end.
                            this.CurrentHeadNumber = GS.HEADINDEX;
                            if (CurrentHeadNumber >= MaxExtruder)
                                CurrentHeadNumber = 0;
                        }
                        else
                        {
                            isNew = false;
                        }
                    }
                    switch (GS.compressedCommand)
                    {
                        // These commands are recognised but add no geometry.
                        case (int)oldGCODE_COMMAND.PAUSE:
                            break;
                        case (int)oldGCODE_COMMAND.SUCK_INK:
                            break;
                        case (int)oldGCODE_COMMAND.SET_ESTOP:
                            break;
                        case (int)oldGCODE_COMMAND.VALVE_OPEN:
                            break;
                        case (int)oldGCODE_COMMAND.VALVE_CLOSE:
                            break;
                        case (int)oldGCODE_COMMAND.CONVEYOR_OFF:
                            break;
                        case (int)oldGCODE_COMMAND.CONVEYOR_ON:
                            break;
                        case (int)oldGCODE_COMMAND.PUMP_BACKWARD:
                            break;
                        case (int)oldGCODE_COMMAND.PUMP_STOP:
                            break;
                        case (int)oldGCODE_COMMAND.PUMP_FORWARD:
                            break;
                        case (int)oldGCODE_COMMAND.TURN_OFF_HOTPLATE:
                            break;
                        case (int)oldGCODE_COMMAND.TURN_ON_HOTPLATE:
                            break;
                        case (int)oldGCODE_COMMAND.SETALARM:
                            break;
                        case (int)oldGCODE_COMMAND.WAIT_FOR_CONT:
                            break;
                        case (int)oldGCODE_COMMAND.INVERTALARM:
                            break;
                        case (int)oldGCODE_COMMAND.NEW_LAYER:
                            break;
                        case (int)oldGCODE_COMMAND.DISPLAY_MESSAGE:
                            break;
                        case (int)oldGCODE_COMMAND.DISPLAY_MESSAGE_ALT:
                            break;
                        case (int)oldGCODE_COMMAND.B_MOVEMENT_MODE:
                            break;
                        case (int)oldGCODE_COMMAND.WAIT_TO_START_B:
                            break;
                        // Command value 50 is treated as a rapid line move at velocity 100.
                        case 50:
                            AddLineToSegment(GS, true, 100, isNew);

                            break;
                        case (int)oldGCODE_COMMAND.LINE:
                            // In print mode, a line without E is a travel move at velocity 100 and
                            // a line with E is an extrusion at the current feed. In NC mode every
                            // line is a feed move.
                            if (!IsNCFile)
                            {
                                if (!GS.hasE)
                                {
                                    AddLineToSegment(GS, true, 100, isNew);
                                }
                                else
                                {
                                    AddLineToSegment(GS, false, FeedPerSecond, isNew);
                                }
                            }
                            else
                            {
                                AddLineToSegment(GS, false, FeedPerSecond);
                            }
                            break;
                        case (int)oldGCODE_COMMAND.CWARC:
                        case (int)oldGCODE_COMMAND.CCWARC:
                            AddArcToSegment(GS, FeedPerSecond);
                            break;
                        // The new offset is -(new - last), so the stored position plus the offset
                        // still names the same physical point. Example: last X 30 and X10 give
                        // offset 20, and 10 + 20 = 30. A zero argument clears that axis's offset
                        // instead. The offset is replaced, not added to.
                        case (int)oldGCODE_COMMAND.SET_ZERO:
                            if (GS.hasX)
                            {
                                this.G92OffsetX = -1.0F * (GS.x - LastGcodeX);
                                if ((GS.x == 0.0F))
                                {
                                    this.G92OffsetX = 0.0F;
                                }
                                LastGcodeX = GS.x;
                            }
                            if (GS.hasY)
                            {
                                this.G92OffsetY = -1.0F * (GS.y - LastGcodeY);
                                if ((GS.y == 0.0F))
                                {
                                    this.G92OffsetY = 0.0F;
                                }
                                LastGcodeY = GS.y;
                            }
                            if (GS.hasZ)
                            {
                                this.G92OffsetZ = -1.0F * (GS.z - LastGcodeZ);
                                if ((GS.z == 0.0F))
                                {
                                    this.G92OffsetZ = 0.0F;
                                }
                                LastGcodeZ = GS.z;
                            }
                            break;
                        case (int)oldGCODE_COMMAND.xCW_HELIX:
                        case (int)oldGCODE_COMMAND.xCCW_HELIX:
                            // A helix without J ends the whole load with false.
                            if ((GS.hasJ == false))
                            {
                                return false;
                            }
                            float HelixCenterX = LastGcodeX;
                            float HelixCenterY = LastGcodeY;
                            //look! helix radius and start radius is j!
                            float HelixInitiateZ = GS.j;
                            float HelixInitiateRadius = GS.j - GS.d;
                            float HelixInitiateDZ = GS.d * 0.9f;
                            float HelixEndZ = GS.j - GS.d;
                            while (HelixInitiateRadius < HelixEndZ)
                            {
                                AddCircleToSegment(GS, HelixCenterX, HelixCenterY, HelixInitiateRadius, FeedPerSecond);
                                HelixInitiateRadius += HelixInitiateDZ;
                                if ((HelixEndZ < HelixInitiateRadius))
                                {
                                    HelixInitiateRadius = HelixEndZ;
                                }
                            }
                            // These calls use the five-argument overload, so the value passed
                            // third is taken as the circle's diameter, drawn at the current Z.
                            AddCircleToSegment(GS, HelixCenterX, HelixCenterY, HelixEndZ, FeedPerSecond);
                            AddCircleToSegment(GS, HelixCenterX, HelixCenterY, HelixInitiateZ, FeedPerSecond);
                            // The modal X/Y go back to the centre the helix was built around.
                            this.LastGcodeX = HelixCenterX;
                            this.LastGcodeY = HelixCenterY;
                            break;
                        // Clears all three G92 offsets. The stored work offsets are kept.
                        case (int)oldGCODE_COMMAND.SET_ZERO_ALT:
                            this.G92OffsetX = 0.0F;
                            this.G92OffsetY = 0.0F;
                            this.G92OffsetZ = 0.0F;
                            break;
                        // The axes given are stored in the G54 slots. Then all three stored values
                        // become the active offsets, so an axis not given reuses its earlier
                        // stored value (0 at first). The G55 to G59 cases below follow the same
                        // pattern, each with its own slots.
                        case (int)oldGCODE_COMMAND.SET_PART_ORIGIN_54:
                            if ((GS.hasX))
                            {
                                this.G54OffsetX = GS.x;
                            }
                            if ((GS.hasY))
                            {
                                this.G54OffsetY = GS.y;
                            }
                            if ((GS.hasZ))
                            {
                                this.G54OffsetZ = GS.z;
                            }
                            this.G92OffsetX = this.G54OffsetX;
                            this.G92OffsetY = this.G54OffsetY;
                            this.G92OffsetZ = this.G54OffsetZ;
                            break;
                        case (int)oldGCODE_COMMAND.SET_PART_ORIGIN_55:
                            if ((GS.hasX))
                            {
                                this.G55OffsetX = GS.x;
                            }
                            if ((GS.hasY))
                            {
                                this.G55OffsetY = GS.y;
                            }
                            if ((GS.hasZ))
                            {
                                this.G55OffsetZ = GS.z;
                            }
                            this.G92OffsetX = this.G55OffsetX;
                            this.G92OffsetY = this.G55OffsetY;
                            this.G92OffsetZ = this.G55OffsetZ;
                            break;
                        case (int)oldGCODE_COMMAND.SET_PART_ORIGIN_56:
                            if ((GS.hasX))
                            {
                                this.G56OffsetX = GS.x;
                            }
                            if ((GS.hasY))
                            {
                                this.G56OffsetY = GS.y;
                            }
                            if ((GS.hasZ))
                            {
                                this.G56OffsetZ = GS.z;
                            }
                            this.G92OffsetX = this.G56OffsetX;
                            this.G92OffsetY = this.G56OffsetY;
                            this.G92OffsetZ = this.G56OffsetZ;
                            break;
                        case (int)oldGCODE_COMMAND.SET_PART_ORIGIN_57:
                            if ((GS.hasX))
                            {
                                this.G57OffsetX = GS.x;
                            }
                            if ((GS.hasY))
                            {
                                this.G57OffsetY = GS.y;
                            }
                            if ((GS.hasZ))
                            {
                                this.G57OffsetZ = GS.z;
                            }
                            this.G92OffsetX = this.G57OffsetX;
                            this.G92OffsetY = this.G57OffsetY;
                            this.G92OffsetZ = this.G57OffsetZ;
                            break;
                        case (int)oldGCODE_COMMAND.SET_PART_ORIGIN_58:
                            if ((GS.hasX))
                            {
                                this.G58OffsetX = GS.x;
                            }
                            if ((GS.hasY))
                            {
                                this.G58OffsetY = GS.y;
                            }
                            if ((GS.hasZ))
                            {
                                this.G58OffsetZ = GS.z;
                            }
                            this.G92OffsetX = this.G58OffsetX;
                            this.G92OffsetY = this.G58OffsetY;
                            this.G92OffsetZ = this.G58OffsetZ;
                            break;
                        case (int)oldGCODE_COMMAND.SET_PART_ORIGIN_59:
                            if ((GS.hasX))
                            {
                                this.G59OffsetX = GS.x;
                            }
                            if ((GS.hasY))
                            {
                                this.G59OffsetY = GS.y;
                            }
                            if ((GS.hasZ))
                            {
                                this.G59OffsetZ = GS.z;
                            }
                            this.G92OffsetX = this.G59OffsetX;
                            this.G92OffsetY = this.G59OffsetY;
                            this.G92OffsetZ = this.G59OffsetZ;
                            break;
                        case (int)oldGCODE_COMMAND.HELICAL_RISE:
                            if ((GS.hasI))
                            {
                                this.LastGcodeI = GS.i;
                            }
                            if ((GS.hasX))
                            {
                                this.LastGcodeX = GS.x;
                            }
                            if ((GS.hasY))
                            {
                                this.LastGcodeY = GS.y;
                            }
                            // The circle centre is the position after any X/Y in this record.
                            float riseCenterX = this.LastGcodeX;
                            float riseCenterY = this.LastGcodeY;
                            float currentz = LastGcodeZ;
                            if (GS.hasI)
                            {
                                this.LastGcodeZ = GS.i;
                                // CircleDiameter holds the D value. The first circle is drawn at
                                // Z = I.
                                this.AddCircleToSegment(GS, riseCenterX, riseCenterY, CircleDiameter, FeedPerSecond);
                            }
                            // Z is restored and a second circle of diameter D is drawn at the
                            // original Z.
                            this.LastGcodeZ = currentz;
                            this.AddCircleToSegment(GS, riseCenterX, riseCenterY, CircleDiameter, FeedPerSecond);
                            break;
                        case (int)oldGCODE_COMMAND.HELIX_FALL:
                            if ((GS.hasI))
                            {
                                this.LastGcodeI = GS.i;
                            }
                            if ((GS.hasX))
                            {
                                this.LastGcodeX = GS.x;
                            }
                            if ((GS.hasY))
                            {
                                this.LastGcodeY = GS.y;
                            }
                            this.AddSpiralToSegment(GS, this.LastGcodeX, this.LastGcodeY, this.LastGcodeZ, CircleDiameter, FeedPerSecond);
                            break;
                    }
                }
                // Reduce must run after all records are replayed, since it joins every path a head
                // has gathered.
                fr.Close();
                this.LayerCounter = CurrentLayer;
                this.Reduce();
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Uploads travelMoves as GL line data. Each move gives two vertices (six floats) and the
        /// index pair (n, n+1). Example: 3 moves give 18 floats and indices 0 to 5. Old buffers are
        /// deleted first. The CPU list is then cleared and only the count is kept for drawMoves. An
        /// empty list returns early and leaves the earlier buffers and count as they were.
        /// </summary>
        public void prepareBufferMoves()
        {
            int SegmentCount;
            SegmentCount = this.travelMoves.Count;
            if (SegmentCount == 0)
            {
                return;
            }
            if (this.hasTravelBuf)
            {
                GL.DeleteBuffers(2, travelBuf);
            }

            int numberpoints = 6 * SegmentCount;
            float[] VertexArray = new float[numberpoints];
            int[] IndexArray = new int[2 * SegmentCount];
            int countv = 0;
            int count = 0;
            int curIndex = 0;
            foreach (GCodeTravel GL in this.travelMoves)
            {
                IndexArray[count++] = curIndex;
                IndexArray[count++] = curIndex + 1;
                curIndex += 2;
                VertexArray[countv++] = GL.p1.X;
                VertexArray[countv++] = GL.p1.Y;
                VertexArray[countv++] = GL.p1.Z;

                VertexArray[countv++] = GL.p2.X;
                VertexArray[countv++] = GL.p2.Y;
                VertexArray[countv++] = GL.p2.Z;
            }
            GL.GenBuffers(2, this.travelBuf);
            GL.BindBuffer(BufferTarget.ArrayBuffer, this.travelBuf[0]);
            GL.BufferData<float>(BufferTarget.ArrayBuffer, (IntPtr)(sizeof(float) * numberpoints), VertexArray, BufferUsageHint.StaticDraw);
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, this.travelBuf[1]);
            GL.BufferData<int>(BufferTarget.ElementArrayBuffer, (IntPtr)(SegmentCount * 2 * sizeof(int)), IndexArray, BufferUsageHint.StaticDraw);
            this.hasTravelBuf = true;
            this.travelMoves.Clear();
            IndexArray = null;
            VertexArray = null;
            // The arrays are dropped and a collection is forced to give back their memory at once.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            this.travelMovesBuffered = SegmentCount;
        }

        /// <summary>
        /// Builds the NC-line buffers in the same layout as prepareBufferMoves: two vertices and
        /// one index pair per line, an early return on an empty list, and clearing of the CPU list
        /// once uploaded. Inside the loop the variable named GL hides the OpenTK GL class; the
        /// calls after the loop reach OpenTK again.
        /// </summary>
        public void prepareBufferNcLine()
        {
            int SegmentCount;
            SegmentCount = this.ncLines.Count;
            int countVertexs = 0;

            if (SegmentCount == 0)
            {
                return;
            }
            if (this.hasNcBuf)
            {
                GL.DeleteBuffers(2, this.ncBuf);
            }
            int numberpoints = 6 * SegmentCount;
            float[] VertexArray = new float[numberpoints];
            int[] IndexArray = new int[2 * SegmentCount];
            int count = 0;
            int curIndex = 0;
            foreach (GCodeLine GL in this.ncLines)
            {
                IndexArray[count++] = curIndex;
                IndexArray[count++] = curIndex + 1;
                curIndex += 2;
                VertexArray[countVertexs++] = GL.p1.X;
                VertexArray[countVertexs++] = GL.p1.Y;
                VertexArray[countVertexs++] = GL.p1.Z;

                VertexArray[countVertexs++] = GL.p2.X;
                VertexArray[countVertexs++] = GL.p2.Y;
                VertexArray[countVertexs++] = GL.p2.Z;
            }
            GL.GenBuffers(2, this.ncBuf);
            GL.BindBuffer(BufferTarget.ArrayBuffer, this.ncBuf[0]);
            GL.BufferData<float>(BufferTarget.ArrayBuffer, (IntPtr)(sizeof(float) * numberpoints), VertexArray, BufferUsageHint.StaticDraw);
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, this.ncBuf[1]);
            GL.BufferData<int>(BufferTarget.ElementArrayBuffer, (IntPtr)(SegmentCount * 2 * sizeof(int)), IndexArray, BufferUsageHint.StaticDraw);

            this.hasNcBuf = true;
            this.ncLines.Clear();
            IndexArray = null;
            VertexArray = null;
            GC.Collect();
            GC.WaitForPendingFinalizers();
            this.ncLinesBuffered = SegmentCount;
        }

        /// <summary>
        /// Each path builds its own vertex, normal and index buffers.
        /// </summary>
        public void prepareBufferSegment(GCodePath path)
        {

            path.UpdateVBO(true);
        }

        /// <summary>
        /// Uploads geometry once per object, guarded by hasBuf. Print mode builds each head's path
        /// buffers. NC mode builds the NC-line and travel buffers. Lines, paths or travel moves
        /// added after the first upload are not drawn unless hasBuf is cleared.
        /// </summary>
        public void PrepareDrawObjectForGLBuffer()
        {
            if (this.hasBuf)
            {
                return;
            }
            if (IsNCFile == false)
            {
                for (int i = 0; i < GCodeActionObject.MaxExtruder; i++)
                {
                    foreach (var p in this.segments[i])
                    {
                        this.prepareBufferSegment(p);
                    }
                }
            }
            else
            {
                this.prepareBufferNcLine();
            }
            if (IsNCFile)
            {
                this.prepareBufferMoves();
            }
            this.hasBuf = true;
        }

        /// <summary>
        /// For each head with two or more paths, joins every later path into the first one. It
        /// frees and removes each path after joining, until one path is left. Heads with zero or
        /// one path are left as they are.
        /// </summary>
        public void Reduce()
        {
            for (int x = 0; x < GCodeActionObject.MaxExtruder; x++)
            {
                var Head = this.segments[x];
                if (Head.Count < 2)
                {
                    continue;
                }
                GCodePath n = Head.First.Value;
                while (Head.Count > 1)
                {
                    n.Join(Head.First.Next.Value);
                    Head.First.Next.Value.Free();
                    Head.Remove(Head.First.Next.Value);

                }




            }
        }

        #endregion Methods

        #region Fields (52)

        /// <summary>
        /// Parsed records in file order, filled in pass one and replayed in pass two.
        /// </summary>
        public List<GCodeShort> ListGcodeShorts = new List<GCodeShort>();

        /// <summary>
        /// Gets one entry for each new-layer marker. Whether it is empty decides NC mode.
        /// </summary>
        public List<int> ListLayerNumbers = new List<int>();

        /// <summary>
        /// Number of head slots. It sizes segments and seglines and bounds the render and buffer
        /// loops.
        /// </summary>
        private static int MaxExtruder = 8;
        /// <summary>
        /// Colour for each head index, used by Add3DVectorsToGL.
        /// </summary>
        public Color[] HeadFilamentColors = { Color.FromArgb(0, 255, 000), Color.FromArgb(255, 255, 000), Color.FromArgb(255, 000, 000), Color.FromArgb(255, 128, 000),
           Color.FromArgb(255, 000, 128), Color.FromArgb(128, 064, 064), Color.FromArgb(255, 128, 000),
            Color.FromArgb(000, 128, 000), Color.FromArgb(000, 000, 255),Color.FromArgb(128, 000, 255),Color.FromArgb(102, 011, 255)
        };

        /// <summary>
        /// One list of extrusion paths per head, filled only in print mode.
        /// </summary>
        private LinkedList<GCodePath>[] segments;
        private List<GcodeSegLine> seglines;

        /// <summary>
        /// Flags indexed by the parsed head index, set for each head seen in pass one.
        /// </summary>
        public bool[] HeadsUsed = new bool[15];

        /// <summary>
        /// True when the file had no layer marker. It picks which lists are filled, uploaded and
        /// drawn.
        /// </summary>
        private bool IsNCFile = false;
        /// <summary>
        /// Travel and NC-line lists live on the CPU until uploaded. They are then cleared, and only
        /// the buffered counts remain.
        /// </summary>
        private List<GCodeTravel> travelMoves = new List<GCodeTravel>();
        private List<GCodeLine> ncLines = new List<GCodeLine>();
        /// <summary>
        /// GL buffer names: [0] is the vertex buffer and [1] the index buffer. travelBuf uses the
        /// same layout.
        /// </summary>
        private int[] ncBuf = new int[2];
        private int[] travelBuf = new int[2];

        /// <summary>
        /// Index of the last layer found while loading.
        /// </summary>
        public int LayerCounter;
        private bool IsM30Code = false;
        private float Currentvelocity;
        /// <summary>
        /// Modal position in program coordinates, without offsets. Shared by every Add*ToSegment
        /// method.
        /// </summary>
        private float LastGcodeX;
        private float LastGcodeY;
        private float LastGcodeZ;
        /// <summary>
        /// E of the last line move, or 0 when it had none. Used to spot a retraction.
        /// </summary>
        private float LastGcodeE;
        private int LastLineNumber;
        private float LastGcodeI;

        /// <summary>
        /// Active offsets added to every emitted point. Set by G92-style zeroing or copied from a
        /// work offset.
        /// </summary>
        private float G92OffsetX;
        private float G92OffsetY;
        private float G92OffsetZ;

        /// <summary>
        /// Stored work offsets. Each command copies its set into the active offsets.
        /// </summary>
        private float G54OffsetX;
        private float G54OffsetY;
        private float G54OffsetZ;

        private float G55OffsetX;
        private float G55OffsetY;
        private float G55OffsetZ;

        private float G56OffsetX;
        private float G56OffsetY;
        private float G56OffsetZ;

        private float G57OffsetX;
        private float G57OffsetY;
        private float G57OffsetZ;

        private float G58OffsetX;
        private float G58OffsetY;
        private float G58OffsetZ;

        private float G59OffsetX;
        private float G59OffsetY;
        private float G59OffsetZ;

        private int LastLayer;
        private int CurrentHeadNumber = 0;
        /// <summary>
        /// Estimated time summed as distance over velocity, with some moves using a fixed 100.
        /// </summary>
        private double PrintTime;
        private double RegularMoveLength;
        private double RapidMoveLength;
        /// <summary>
        /// Buffer flags and counts: they tell Dispose and the prepare methods whether buffers
        /// exist, and tell the draw calls how many lines to draw.
        /// </summary>
        private bool hasNcBuf = false;
        private int ncLinesBuffered = 0;
        private bool hasTravelBuf = false;
        private int travelMovesBuffered = 0;
        private float totalDist = 0;

        #endregion Fields
    }
}
