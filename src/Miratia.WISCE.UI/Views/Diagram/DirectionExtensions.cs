/*
 * Provides turning and lookup helpers for the four compass directions used in diagram layout. Left
 * and ForwardSweep rotate a quarter turn anticlockwise, Right and BackwardSweep a quarter turn
 * clockwise, and Reverse a half turn. The remaining methods map a direction to an orientation, and
 * a pair of aligned points or a docking side to a direction.
 */
using System;
using Miratia.WISCE.DTOs.Diagramming;

namespace Miratia.WISCE.UI.Views.Diagram
{
    public static class DirectionExtensions
    {
        /// <summary>
        /// Seen on screen with Top up: Top becomes Left and Left becomes Bottom. Any unmatched
        /// value is treated as Bottom, as in every turning method here.
        /// </summary>
        public static Direction Left(this Direction direction)
        {
            switch (direction)
            {
                case Direction.Left: return Direction.Bottom;
                case Direction.Right: return Direction.Top;
                case Direction.Top: return Direction.Left;
                default: return Direction.Right;
            }
        }

        /// <summary>
        /// Clockwise quarter turn: Top becomes Right and Right becomes Bottom; the exact inverse of
        /// Left.
        /// </summary>
        public static Direction Right(this Direction direction)
        {
            switch (direction)
            {
                case Direction.Left: return Direction.Top;
                case Direction.Right: return Direction.Bottom;
                case Direction.Top: return Direction.Right;
                default: return Direction.Left;
            }
        }

        public static Direction Reverse(this Direction direction)
        {
            switch (direction)
            {
                case Direction.Left: return Direction.Right;
                case Direction.Right: return Direction.Left;
                case Direction.Top: return Direction.Bottom;
                default: return Direction.Top;
            }
        }

        /// <summary>
        /// Gives the same results as Right.
        /// </summary>
        public static Direction BackwardSweep(this Direction direction)
        {
            switch (direction)
            {
                case Direction.Left: return Direction.Top;
                case Direction.Right: return Direction.Bottom;
                case Direction.Top: return Direction.Right;
                default: return Direction.Left;
            }
        }

        /// <summary>
        /// Gives the same results as Left.
        /// </summary>
        public static Direction ForwardSweep(this Direction direction)
        {
            switch (direction)
            {
                case Direction.Left: return Direction.Bottom;
                case Direction.Right: return Direction.Top;
                case Direction.Top: return Direction.Left;
                default: return Direction.Right;
            }
        }

        /// <summary>
        /// Only the four named directions are accepted; anything else throws ArgumentException.
        /// </summary>
        public static Orientation GetOrientation(this Direction direction)
        {
            switch (direction)
            {
                case Direction.Left: case Direction.Right: return Orientation.Horizontal;
                case Direction.Top: case Direction.Bottom: return Orientation.Vertical;
            }
            throw new ArgumentException("Unrecognise source and target element.");
        }

        /// <summary>
        /// Screen coordinates grow downward, so a larger Y means Bottom: (5,2) to (5,9) gives
        /// Bottom. Equal points match the first test and give Top. Points that differ in both X and
        /// Y throw ArgumentException.
        /// </summary>
        public static Direction GetDirection(this System.Drawing.Point sourcePoint, System.Drawing.Point point)
        {
            if (sourcePoint.X == point.X)
            {
                if (sourcePoint.Y < point.Y)
                {
                    return Direction.Bottom;
                }
                else
                {
                    return Direction.Top;
                }
            }
            else if (sourcePoint.Y == point.Y)
            {
                if (sourcePoint.X < point.X)
                {
                    return Direction.Right;
                }
                else
                {
                    return Direction.Left;
                }
            }
            else
            {
                throw new ArgumentException("These points do not lie in either horizontal or vertical plane!", "point");
            }
        }

        /// <summary>
        /// The first word of the side's name picks the edge, so LeftTop, LeftCenter and LeftBottom
        /// all give Left. Values outside the twelve throw ArgumentOutOfRangeException.
        /// </summary>
        public static Direction GetDirection(this Side side)
        {
            switch (side)
            {
                case Side.LeftTop:
                case Side.LeftCenter:
                case Side.LeftBottom: return Direction.Left;
                case Side.RightTop:
                case Side.RightCenter:
                case Side.RightBottom: return Direction.Right;
                case Side.TopLeft:
                case Side.TopCenter:
                case Side.TopRight: return Direction.Top;
                case Side.BottomLeft:
                case Side.BottomCenter:
                case Side.BottomRight: return Direction.Bottom;
                default: throw new ArgumentOutOfRangeException("side");
            }
        }
    }
}
