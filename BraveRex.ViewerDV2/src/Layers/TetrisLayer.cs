/*
 * Runs a falling-block game inside a viewer layer: a 13-by-27 byte grid holds the board, and each
 * call to Render advances one step and then redraws the grid into a single DrawingVisual. KeyDown
 * only records requests in fields (a sideways step, a turn or a drop), which the next Render
 * applies and resets, so input takes effect at the game's pace. Within a step the falling brick is
 * erased from the grid, moved only where CanPlace allows, locked with SetBrick when it can go no
 * lower, and painted back as value 1 at the end. Row numbers grow upward: bricks start at row 23
 * and fall by decreasing y.
 */
using BraveRex.ViewerDV2.Base.Host;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
namespace BraveRex.ViewerDV2.Layers
{
    public class TetrisLayer : LayerInteractive, Interfaces.IRefreshable
    {
        private const int MAX_X = 13;
        private const int MAX_Y = 27;
        private const double PIXEL = 0.05;
        /// <summary>
        /// Cell codes: 0 empty, 1 the falling brick, 10 to 19 a settled block with a random colour,
        /// 20 to 26 a cleared row counting down to its collapse.
        /// </summary>
        private byte[,] _playground;
        /// <summary>
        /// The layer's only child visual; every Render reopens and fully redraws it.
        /// </summary>
        private DrawingVisual _drawingVisual;
        private Random _random;
        private int _brickX;
        private int _brickY;
        /// <summary>
        /// Pending sideways step, -1 or 1 from KeyDown; applied once by Render and reset to 0.
        /// </summary>
        private int _xbias = 0;
        private int _score=0;
        private bool _endOfGame =false;
        private List<byte[,]> _bricks;
        /// <summary>
        /// Counts steps; gravity moves the brick only on even values, so it falls one row every two
        /// Render calls.
        /// </summary>
        private int _tick;
        /// <summary>
        /// Index into _bricks; mode % 4 is the quarter turn and mode - mode % 4 the first entry of
        /// its brick.
        /// </summary>
        private int _brickMode;
        private bool _rotate;
        /// <summary>
        /// Set by Down and cleared after the next step whether or not the brick moved.
        /// </summary>
        private bool _MoveDown = false;

        public TetrisLayer()
        {
            _playground = new byte[MAX_X, MAX_Y];
            _drawingVisual = new DrawingVisual();
            _random = new Random();
            _bricks = new List<byte[,]>();
            // The seven bricks as four rows of a 4x4 mask, top row first; each is stored with its
            // four quarter turns, so a group of four holds one brick.
            foreach (var shape in new[] { "0000111100000000", "0000011001100000", "0000111001000000", "0000011011000000", "0000110001100000", "0000111000100000", "0000111010000000" })
            {
                var brick = new byte[4, 4];
                for (int i = 0; i < 16; i++)
                    brick[i % 4, 3 - i / 4] = (byte)(shape[i] - '0');
                for (int turn = 0; turn < 4; turn++)
                {
                    _bricks.Add(brick);
                    var turned = new byte[4, 4];
                    // Each cell (x, y) moves to (y, 3 - x), a quarter turn; (0, 3) becomes (3, 3)
                    // and (3, 3) becomes (3, 0). A new array is built for each turn, so the four
                    // stored entries are separate arrays.
                    for (int x = 0; x < 4; x++)
                        for (int y = 0; y < 4; y++)
                            turned[y, 3 - x] = brick[x, y];
                    brick = turned;
                }
            }
            // A brick enters at column 4, row 23, with a random shape and turn chosen from the 28
            // entries.
            _brickX = 4;
            _brickY = 23;
            _brickMode = _random.Next(0, _bricks.Count);
            Reload();
        }

        /// <summary>
        /// Fetches a display string by number; Render uses it for the end and score texts and for
        /// their typeface names.
        /// </summary>
        private static string Localize(int index)
        {
            return OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(index);
        }
     
        /// <summary>
        /// Leaves the drawing visual as the layer's only child.
        /// </summary>
        public override void Reload()
        {
            Children.Clear();
            Children.Add(_drawingVisual);
        }
        /// <summary>
        /// Each call is one game step, so the game's speed depends on how often the host calls
        /// Render.
        /// </summary>
        public override void Render()
        {
            Render(0);
        }
        public void Render(int elapsedMilliseconds)
        {
            // After the game ends, the board is no longer changed but is still redrawn with the
            // end text.
            if (!_endOfGame)
            {
                _tick++;
                for (int y = 0; y < MAX_Y; y++)
                {
                    for (int x = 0; x < MAX_X; x++)
                    {
                        // Advances a cleared row's animation one code per step: 20 reaches 26
                        // after six steps, and on the seventh the column above is shifted down one
                        // cell.
                        switch (_playground[x, y])
                        {
                            case 20: _playground[x, y] = 21; break;
                            case 21: _playground[x, y] = 22; break;
                            case 22: _playground[x, y] = 23; break;
                            case 23: _playground[x, y] = 24; break;
                            case 24: _playground[x, y] = 25; break;
                            case 25: _playground[x, y] = 26; break;
                            case 26:
                                // Copies each cell from the one above it, up to the top row, which
                                // keeps its value; cells of the falling brick (value 1, still
                                // painted from the last step) are not copied, so the brick is not
                                // pulled into the stack.
                                for (int above = y; above < MAX_Y - 1; above++)
                                {
                                    if (_playground[x, above + 1] != 1)
                                    {
                                        _playground[x, above] = _playground[x, above + 1];
                                    }
                                }
                                break;
                        }
                    }
                }
                // Erases the falling brick before any move test, because CanPlace treats every
                // nonzero cell as blocked and would otherwise find the brick colliding with
                // itself.
                SetBrick(_playground, _bricks[_brickMode], _brickX, _brickY, 0);
                if (_tick % 2 == 0 && CanPlace(_playground, _bricks[_brickMode], _brickX, _brickY - 1, 0))
                {
                    _brickY--;
                }
                // A blocked sideways step is dropped rather than kept for a later step.
                if (CanPlace(_playground, _bricks[_brickMode], _brickX + _xbias, _brickY, 0))
                {
                    _brickX += _xbias;
                }
                _xbias = 0;
                if (_MoveDown)
                {
                    // Tests two rows down, so the drop halts one row above the resting place: with
                    // rest at row 5, the loop stops at row 6, and the lock test below still finds
                    // row 5 free, leaving the last row to gravity on a later step.
                    while (CanPlace(_playground, _bricks[_brickMode], _brickX, _brickY - 2, 0))
                    {
                        _brickY--;
                    }
                }
                _MoveDown = false;
                // The brick locks when the row below is blocked: it is stamped with a random code
                // from 10 to 19 (Next excludes its upper bound) and a new brick is placed at the
                // start position.
                if (!CanPlace(_playground, _bricks[_brickMode], _brickX, _brickY - 1, 0))
                {
                    SetBrick(_playground, _bricks[_brickMode], _brickX, _brickY, (byte)_random.Next(10, 20));
                    _brickX = 4;
                    _brickY = 23;
                    _brickMode = _random.Next(0, _bricks.Count);
                }
                if (_rotate)
                {
                    // The next turn stays inside the same group of four: mode 7 has turn 3 and
                    // becomes 7 - 3 + 0 = 4. The turn is kept only if the turned mask fits where
                    // the brick is, and applies to a brick spawned in this same step.
                    int rotation = _brickMode % 4;
                    int rotatedMode = _brickMode - rotation + (rotation + 1) % 4;
                    if (CanPlace(_playground, _bricks[rotatedMode], _brickX, _brickY, 0))
                    {
                        _brickMode = rotatedMode;
                    }
                }
                _rotate = false;
                int fullRows = 0;
                for (int y = 0; y < MAX_Y; y++)
                {
                    bool full = true;
                    for (int x = 0; x < MAX_X; x++)
                    {
                        // A row is full only when every cell holds a code from 1 to 19, so rows
                        // already animating (20 to 26) are not scored twice; the falling brick is
                        // erased at this point and cannot fill a row.
                        full &= _playground[x, y] > 0 && _playground[x, y] < 20;
                    }
                    if (full)
                    {
                        for (int x = 0; x < MAX_X; x++)
                        {
                            _playground[x, y] = 20;
                        }
                        fullRows++;
                    }
                }
                // Any other count, including zero, adds nothing.
                switch (fullRows)
                {
                    case 1:
                        _score += 100;
                        break;
                    case 2:
                        _score += 300;
                        break;
                    case 3:
                        _score += 600;
                        break;
                    case 4:
                        _score += 1000;
                        break;
                }
                // The game ends once anything remains in rows 21 and up after locking; the new
                // brick is not yet painted here, so only settled or animating cells count.
                for (int y = 21; y < MAX_Y; y++)
                {
                    for (int x = 0; x < MAX_X; x++)
                    {
                        if (_playground[x, y] > 0)
                        {
                            _endOfGame = true;
                        }
                    }
                }
                //Brick
                SetBrick(_playground, _bricks[_brickMode], _brickX, _brickY, 1);
            }
            // The whole board is redrawn from the grid on every call, even after the game has
            // ended.
            using (var drawingContext = _drawingVisual.RenderOpen())
            {
                //Cage
                for (int y = 0; y < MAX_Y; y++)
                {
                    for (int x = 0; x < MAX_X; x++)
                    {
                        if (_playground[x, y] <= 0)
                        {
                            continue;
                        }
                        // Codes without a case below, such as 1 for the falling brick and 26, are
                        // drawn red.
                        Brush brush = Brushes.Red;
                        switch (_playground[x, y])
                        {
                            case 10:
                                brush = new SolidColorBrush(Color.FromArgb(255, 182, 221, 232));
                                break;
                            case 11:
                                brush = new SolidColorBrush(Color.FromArgb(255, 146, 205, 220));
                                break;
                            case 30:
                                brush = new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));
                                break;
                            case 20:
                                brush = new SolidColorBrush(Color.FromArgb(255, 235, 241, 221));
                                break;
                            case 19:
                                brush = new SolidColorBrush(Color.FromArgb(255, 54, 96, 146));
                                break;
                            case 12:
                                brush = new SolidColorBrush(Color.FromArgb(255, 49, 133, 155));
                                break;
                            case 22:
                                brush = new SolidColorBrush(Color.FromArgb(255, 195, 214, 155));
                                break;
                            case 25:
                                brush = new SolidColorBrush(Color.FromArgb(255, 79, 97, 40));
                                break;
                            case 17:
                                brush = new SolidColorBrush(Color.FromArgb(255, 141, 179, 226));
                                break;
                            case 18:
                                brush = new SolidColorBrush(Color.FromArgb(255, 84, 141, 212));
                                break;
                            case 16:
                                brush = new SolidColorBrush(Color.FromArgb(255, 79, 129, 189));
                                break;
                            case 23:
                                brush = new SolidColorBrush(Color.FromArgb(255, 155, 187, 89));
                                break;
                            case 24:
                                brush = new SolidColorBrush(Color.FromArgb(255, 118, 146, 60));
                                break;
                            case 21:
                                brush = new SolidColorBrush(Color.FromArgb(255, 215, 227, 188));
                                break;
                            case 13:
                                brush = new SolidColorBrush(Color.FromArgb(255, 75, 172, 198));
                                break;
                            case 14:
                                brush = new SolidColorBrush(Color.FromArgb(255, 0, 176, 240));
                                break;
                            case 15:
                                brush = new SolidColorBrush(Color.FromArgb(255, 0, 112, 192));
                                break;
                        }
                        // Cell (x, y) is placed at x * PIXEL and y * PIXEL + PIXEL in layer units,
                        // converted by GetWidth, GetHeight and GetScale.
                        drawingContext.DrawRectangle(brush, null, new Rect(GetWidth(x * PIXEL), GetHeight(y * PIXEL + PIXEL), GetScale(PIXEL), GetScale(PIXEL)));
                    }
                }
                // 0.65 is MAX_X * PIXEL, the right edge of the columns; 1.05 is 21 * PIXEL, the
                // row where the game-over check starts.
                drawingContext.DrawLine(new Pen(Brushes.Black, 1), GetPoint(new Point(0.65, 1.35)), GetPoint(new Point(0.65, 0)));
                drawingContext.DrawLine(new Pen(Brushes.Pink, 1), GetPoint(new Point(0, 1.05)), GetPoint(new Point(0.65, 1.05)));
                if (_endOfGame)
                {
                    // Centered at half the board width, 0.325, on the 1.05 line.
                    var endText = new FormattedText(Localize(578), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface(Localize(600)), 27, Brushes.Red);
                    drawingContext.DrawText(endText, new Point(GetWidth(0.325) - endText.Width / 2, GetHeight(1.05) - endText.Height / 2));
                }
                // The score is centered at 0.975, half a board width to the right of the board's
                // edge.
                var formattedText = new FormattedText(Localize(614) + _score, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface(Localize(632)), 14, Brushes.Red);
                drawingContext.DrawText(formattedText, new Point(GetWidth(0.65 + 0.325) - formattedText.Width / 2, GetHeight(1.05) - formattedText.Height / 2));
            }
        }

        /// <summary>
        /// Writes color into every grid cell under a set bit of the mask, with mask cell (j, i)
        /// going to column + j, row + i; cells off the grid are skipped. Render calls it with 0 to
        /// erase, 1 to paint the falling brick and 10 to 19 to lock it.
        /// </summary>
        private void SetBrick(byte[,] playground, byte[,] brick, int column, int row, byte color)
        {
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    if (brick[j, i] > 0)
                    {
                        int index = column + j;
                        int index2 = row + i;
                        if (index >= 0 && index < MAX_X && index2 >= 0 && index2 < MAX_Y)
                        {
                            playground[index, index2] = color;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns true only if every set bit of the mask lands inside the grid on a zero cell; the
        /// first failure breaks both loops. Animating rows count as occupied.
        /// </summary>
        private bool CanPlace(byte[,] playground, byte[,] brick, int column, int row, byte clearElement)
        {
            bool flag = true;
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    if (brick[j, i] > 0)
                    {
                        int index = column + j;
                        int index2 = row + i;
                        if (index >= MAX_X)
                        {
                            flag = false;
                            break;
                        }
                        if (index < 0)
                        {
                            flag = false;
                            break;
                        }
                        if (index2 < 0)
                        {
                            flag = false;
                            break;
                        }
                        if (index2 >= MAX_Y)
                        {
                            flag = false;
                            break;
                        }
                        if (playground[index, index2] > 0)
                        {
                            flag = false;
                            break;
                        }
                    }
                }
                if (!flag)
                {
                    break;
                }
            }
            return flag;
        }
        protected override void KeyDown(object sender, KeyEventArgs e)
        {
            // Left, Right, Space and Down map to 0, 1, 3 and 4; every other key maps to 5, which
            // the switch ignores.
            var keyFlag = e.Key == Key.Left ? 0 : e.Key == Key.Right ? 1 : (e.Key == Key.Space) ? 3 : (e.Key == Key.Down) ? 4 : 5;          
            // Only fields are set here; several presses before the next step count once, and the
            // last Left or Right wins.
            switch (keyFlag)
            {
                case 0:
                    _xbias = -1;
                    break;
                case 1:
                    _xbias = 1;
                    break;
                case 3:
                    _rotate = true;
                    break;
                case 4:
                    _MoveDown = true;
                    break;
            }
        }

    }
}
