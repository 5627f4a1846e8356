/*
 * Builds the inner outlines and edges of a section and picks one of its vertices. GetInnerVertices
 * calls atk(shape), then reads shared static values and places corner points inset by the cover
 * for each SectionType. GetEdges pairs those vertices by index, so both methods must use the same
 * vertex numbering for each shape. GetVertexOfSection scans a point array and returns the one
 * farthest by bcn from a neutral axis among those that pass three filters.
 */
using System.Runtime.CompilerServices;
using BraveRex.Data;
using BraveRex.Data.Geometry;
using E = OIMIDKKOLKBIAAAJEKHHCKAODBLIJPNALBGE.IEBBHEAMILEEFCONIMNMKLGCKBHCBHAHMGMB;
using Section = EC2.Data.ShapeSettings;
using EC2.Data;

namespace EC2.Math {
    public static partial class Calculator {
        /// <summary>
        /// Each case joins vertex pairs in the index layout GetInnerVertices produces, but not
        /// always every consecutive pair. The L-shape links 4 to 0 and has no 3 to 4 edge. The
        /// T-shape has no 1 to 2 or 5 to 0 edge. The H-shape forms two open chains, 0 to 3 and 4 to
        /// 7. Circular gives an empty array and an unhandled type gives null. Every edge gets 0 and
        /// 1 as its last two arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static E[] GetEdges(Point2d[] vertices, Section shape) {
            E[] edges;
            switch (ani(shape)) {
                case SectionType.Rectangular:
                    edges = new E[4];
                    edges[0] = new E(vertices[0], vertices[1], 0, 1);
                    edges[1] = new E(vertices[1], vertices[2], 0, 1);
                    edges[2] = new E(vertices[2], vertices[3], 0, 1);
                    edges[3] = new E(vertices[3], vertices[0], 0, 1);
                    return edges;
                case SectionType.LShape:
                    edges = new E[4];
                    edges[0] = new E(vertices[0], vertices[1], 0, 1);
                    edges[1] = new E(vertices[1], vertices[2], 0, 1);
                    edges[2] = new E(vertices[2], vertices[3], 0, 1);
                    edges[3] = new E(vertices[4], vertices[0], 0, 1);
                    return edges;
                case SectionType.TShape:
                    edges = new E[4];
                    edges[0] = new E(vertices[0], vertices[1], 0, 1);
                    edges[1] = new E(vertices[2], vertices[3], 0, 1);
                    edges[2] = new E(vertices[3], vertices[4], 0, 1);
                    edges[3] = new E(vertices[4], vertices[5], 0, 1);
                    return edges;
                case SectionType.HShape:
                    edges = new E[6];
                    edges[0] = new E(vertices[0], vertices[1], 0, 1);
                    edges[1] = new E(vertices[1], vertices[2], 0, 1);
                    edges[2] = new E(vertices[2], vertices[3], 0, 1);
                    edges[3] = new E(vertices[4], vertices[5], 0, 1);
                    edges[4] = new E(vertices[5], vertices[6], 0, 1);
                    edges[5] = new E(vertices[6], vertices[7], 0, 1);
                    return edges;
                case SectionType.Circular:
                    return new E[0];
                case SectionType.Polygonal:
                    // Closed loop: the modulo wraps the last edge back to vertex 0. With a count
                    // of 6, edge 5 runs from vertex 5 to vertex 0. A count of zero yields an empty
                    // array.
                    edges = new E[IJKPAPCMOMOKHPIGPBNEKIDPIDHEGMMPNDAN];
                    for (int i = 0; i < IJKPAPCMOMOKHPIGPBNEKIDPIDHEGMMPNDAN; i++)
                        edges[i] = new E(vertices[i], vertices[(i + 1) % IJKPAPCMOMOKHPIGPBNEKIDPIDHEGMMPNDAN], 0, 1);
                    return edges;
                default:
                    return null;
            }
        }

        /// <summary>
        /// atk(shape) runs before the static values are read. Swapping that order would read values
        /// that atk has not yet run for. webOffset centres the web under the flange in the T-shape.
        /// For example, a flange width of 600 and a width of 300 give 150.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static Point2d[] GetInnerVertices(Section shape, double offset) {
            atk(shape);
            var cover = CLJNEPKIFMIOICBDCLNOEGLBEDAEABECOBNK;
            var height = LKCILHGFIIPNFJANIKIFDAIHOMPHKGMAIMJP;
            var width = LPIOIPGAOHCCOJCMHONIDADJBGFJBKLEEHHA;
            var flangeWidth = HAOICEONENFLGFNIHLJFFDHLPMPAOABILIKG;
            var flangeDepth = DCPMANOBLMHGLEAABACGICGHNLOLIKKHBDMO;
            var webOffset = (flangeWidth - width) / 2;
            Point2d[] vertices;

            switch (ani(shape)) {
                case SectionType.Rectangular:
                    // Only this case is centred on the origin, and only it uses offset, which
                    // shrinks the height a second time on each side. With width 300, height 500,
                    // cover 40 and offset 10, b is 220 and h is 400. The corners are then at ±110
                    // and ±200, listed bottom-left, top-left, top-right, bottom-right.
                    var b = width - 2 * cover;
                    var h = height - 2 * cover - 2 * offset;
                    vertices = new Point2d[4];
                    vertices[0] = new Point2d(-b / 2, -h / 2);
                    vertices[1] = new Point2d(-b / 2, h / 2);
                    vertices[2] = new Point2d(b / 2, h / 2);
                    vertices[3] = new Point2d(b / 2, -h / 2);
                    return vertices;
                case SectionType.LShape:
                    // Coordinates start from a corner at the origin. Vertex 3 is the inner corner
                    // under the flange, and vertex 4 is the bottom-right point inset by cover.
                    vertices = new Point2d[5];
                    vertices[0] = new Point2d(cover, cover);
                    vertices[1] = new Point2d(cover, height - cover);
                    vertices[2] = new Point2d(flangeWidth - cover, height - cover);
                    vertices[3] = new Point2d(flangeWidth - cover, height - flangeDepth + cover);
                    vertices[4] = new Point2d(width - cover, cover);
                    return vertices;
                case SectionType.TShape:
                    // Vertices 0 and 1 are the web's bottom corners, shifted by webOffset.
                    // Vertices 2 to 5 trace the flange, running down the left side, across the top
                    // and down the right side.
                    vertices = new Point2d[6];
                    vertices[0] = new Point2d(webOffset + width - cover, cover);
                    vertices[1] = new Point2d(webOffset + cover, cover);
                    vertices[2] = new Point2d(cover, height - flangeDepth + cover);
                    vertices[3] = new Point2d(cover, height - cover);
                    vertices[4] = new Point2d(flangeWidth - cover, height - cover);
                    vertices[5] = new Point2d(flangeWidth - cover, height - flangeDepth + cover);
                    return vertices;
                case SectionType.HShape:
                    // Both parts are laid out symmetrically about axis. Vertices 0 to 3 span the
                    // lower part up to bottomDepth, and vertices 4 to 7 span the upper flange.
                    var topHalf = flangeWidth / 2;
                    var bottomHalf = PHGLBCGKACGGGECAICNEEMCACAECDKMKKPKH / 2;
                    var axis = biq(flangeWidth, PHGLBCGKACGGGECAICNEEMCACAECDKMKKPKH) / 2;
                    var bottomDepth = FBGEHIHGFPPGCJBHIOCHFNCGPPDKOHOGKNCB;
                    vertices = new Point2d[8];
                    vertices[0] = new Point2d(axis - bottomHalf + cover, bottomDepth - cover);
                    vertices[1] = new Point2d(axis - bottomHalf + cover, cover);
                    vertices[2] = new Point2d(axis + bottomHalf - cover, cover);
                    vertices[3] = new Point2d(axis + bottomHalf - cover, bottomDepth - cover);
                    vertices[4] = new Point2d(axis - topHalf + cover, height - flangeDepth + cover);
                    vertices[5] = new Point2d(axis - topHalf + cover, height - cover);
                    vertices[6] = new Point2d(axis + topHalf - cover, height - cover);
                    vertices[7] = new Point2d(axis + topHalf - cover, height - flangeDepth + cover);
                    return vertices;
                case SectionType.Polygonal:
                    var radius = IOIIOMBAOEJLGFHAKHOLCIIINBALGKFJOEBE;
                    var count = IJKPAPCMOMOKHPIGPBNEKIDPIDHEGMMPNDAN;
                    // angle is the step per vertex, 2π/count. For example, a count of 6 gives π/3.
                    // The loop applies it through bht with -angle after each point is recorded.
                    var angle = 2 * System.Math.PI / count;
                    var direction = (Vector2d)bhs(new Vector2d(0, 1), radius);
                    bht(direction, System.Math.PI - angle / 2);
                    bhz(direction, radius - cover / bgt(angle / 2));
                    vertices = new Point2d[count];
                    // The count comes from the same value GetEdges uses for its polygonal case, so
                    // the arrays line up while that value is unchanged.
                    for (int n = 0; n < count; n++) {
                        vertices[n] = new Point2d(atw(direction), GetPoint2dY(direction));
                        bht(direction, -angle);
                    }
                    return vertices;
                default:
                    return null;
            }
        }

        /// <summary>
        /// A candidate is kept only if it is at least as far from the neutral axis as the best so
        /// far, bin(Nsd, origin, candidate) is true, bji finds no match within 1e-7 against the
        /// line to origin, and convexHull contains it. Because of the strict &lt; test, a later
        /// candidate at an equal distance replaces an earlier one. The result is null if none
        /// qualify.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Point2d GetVertexOfSection(Point2d[] section, Line2d neutralAxis, Point2d Nsd, Point2d origin, Point2d[] convexHull)
        {
            Point2d vertex = null;
            // Starting at -1 lets the first candidate that passes every filter be taken, even at
            // distance 0.
            var maxDistance = -1d;
            var k = 0;
            while (k < section.Length)
            {
                var candidate = section[k];
                var length = bcn(neutralAxis, candidate);
                if (length < maxDistance)
                {
                    k++;
                    continue;
                }
                if (!bin(Nsd, origin, candidate))
                {
                    k++;
                    continue;
                }
                if (bji(neutralAxis, new Line2d(candidate, origin), .0000001))
                {
                    k++;
                    continue;
                }
                if (!BraveRex.Data.Extensions.ContainsO(convexHull, candidate))
                {
                    k++;
                    continue;
                }
                // The threshold rises only after all filters pass, so rejected candidates never
                // block later ones.
                maxDistance = length;
                vertex = candidate;
                k++;
            }
            return vertex;
        }
    }
}
