/*
 * Keeps a bounded history of chart states, whose last undo entry is the current state. Push
 * records a state and clears redo, while Undo and Redo move the current state between the lists
 * and return the state to show. Every change raises notifications for both pending flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;

namespace ObvoRa.DataModel.TachographChartImport
{
	public class TachographChartRedoUndo : PropertyChangedBase
	{
		private readonly List<TachographChartState> _tachographChartsUndoStack;
		private readonly List<TachographChartState> _tachographChartsRedoStack;
		/// <summary>
		/// The cap includes the current state, leaving at most nine undo steps.
		/// </summary>
		private int _stackSize = 10;

		public TachographChartRedoUndo()
		{
			_tachographChartsUndoStack = new List<TachographChartState>();
			_tachographChartsRedoStack = new List<TachographChartState>();
		}

		/// <summary>
		/// One entry is only the current state, so Undo needs at least two.
		/// </summary>
		public bool IsPendingUndo => _tachographChartsUndoStack.Count > 1;
		public bool IsPendingRedo => _tachographChartsRedoStack.Any();

		public TachographChartState GetCurrentState()
		{
			if ( _tachographChartsUndoStack == null || !_tachographChartsUndoStack.Any() )
				return null;

			return _tachographChartsUndoStack.Last();
		}

		public void Push( TachographChartState modifiedChart )
		{
			if ( modifiedChart == null )
				return;

			// A state equal to the current one is ignored and keeps the redo list intact.
			if ( _tachographChartsUndoStack.Any() && modifiedChart.Equals( _tachographChartsUndoStack.Last() ) )
			{
				return;
			}

			_tachographChartsRedoStack.Clear();

			_tachographChartsUndoStack.Add( modifiedChart );

			if ( _tachographChartsUndoStack.Count > _stackSize )
			{
				_tachographChartsUndoStack.RemoveAt( 0 );
			}
			NotifyOfPropertyChange( () => IsPendingRedo );
			NotifyOfPropertyChange( () => IsPendingUndo );
		}

		public TachographChartState Undo()
		{
			if ( _tachographChartsUndoStack.Count <= 1 )
				return null;

			var stateToUndo = _tachographChartsUndoStack.Last();
			_tachographChartsRedoStack.Add( stateToUndo );
			_tachographChartsUndoStack.RemoveAt( _tachographChartsUndoStack.Count - 1 );
			
			NotifyOfPropertyChange( () => IsPendingRedo );
			NotifyOfPropertyChange( () => IsPendingUndo );

			// After pushing A, B and C, Undo returns B and Redo then returns C.
			return _tachographChartsUndoStack.Last();
		}

		public TachographChartState Redo()
		{
			if ( _tachographChartsRedoStack.Count < 1 )
				return null;

			var stateToRedo = _tachographChartsRedoStack.Last();
			_tachographChartsRedoStack.RemoveAt( _tachographChartsRedoStack.Count - 1 );
			_tachographChartsUndoStack.Add(stateToRedo);

			NotifyOfPropertyChange( () => IsPendingRedo );
			NotifyOfPropertyChange( () => IsPendingUndo );

			return stateToRedo;
		}
	}
}
