/*
 * Drives the record-review form. It stamps the chosen reference on selected grid rows and writes
 * it back to each unit's log file. It trims and reorders the shared data table's columns to the
 * visible field list, keeps the text filter, and builds voltage and current series against
 * accumulated distance for a WPF chart. Most handlers catch and log their own exceptions, so a
 * failure abandons the rest of that step without reaching the user. Filter state lives in
 * m_FilterValue and m_FilterModule and is applied only when DCGetData loads the data again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using SciChart.Charting.Model.DataSeries;

using CALVERENCommon.CommonData;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.LanguageData;
using CALVERENCommon.CALVERENLoggingData;
using CALVERENCommon.CALVERENRegistry;
using CALVERENCommon.Utilities;

using LanmeTix.Event;

namespace LanmeTix
{
	public partial class CALVERENDataForm : Form
	{
#region API Calls
        /// <summary>
        /// Populates the datagrid with the current reference value.
        /// </summary>
        public void PopulateDataGridWithReference()
        {
            // Rows are taken in grid order and grouped by consecutive unit id, and each group's
            // UTC stamps go to that unit's log file in one read-update-write pass. For selected
            // rows A, A, B, the two A records are flushed when B is met and B is flushed after the
            // loop. For A, B, A, the A file is written twice. An exception stops the walk, but
            // groups already flushed stay written.
            try
            {
                // The stored zone is matched against each system zone's DisplayName by exact,
                // case-sensitive comparison; with no match the machine's local zone is used.
                string tszTimeZoneKey = string.Empty;
                CALVERENRegistry.Instance.GetTimeZone( ref tszTimeZoneKey );

                TimeZoneInfo vEvenLogTimeZone = TimeZoneInfo.Local;
                foreach ( TimeZoneInfo tEvenLogTimeZone in TimeZoneInfo.GetSystemTimeZones() )
                {
                    if ( 0 == String.Compare( tszTimeZoneKey, tEvenLogTimeZone.DisplayName ) )
                    {
                        vEvenLogTimeZone = tEvenLogTimeZone;
                        break;
                    }
                }

                // Pairs of UTC date and time text for the current unit, passed to
                // UpdateLogReference when the unit changes or the rows run out.
                List<Tuple<Date, string>> tReference = new List<Tuple<Date, string>>();
                DateFormat vDateFormat = CALVERENRegistry.Instance.GetDateFormat();
                // Holds the unit id of the group being collected, taken from the first selected
                // visible row; empty until then.
                string tszDateTimeZone = string.Empty;

                foreach ( DataGridViewRow vRow in this.dgvDataSpreadSheet.Rows )
                {
                    // Hidden rows are skipped even when selected, so a filtered-out row never gets
                    // the new reference.
                    if ( vRow.Selected && vRow.Visible )
                    {
                        if ( String.IsNullOrEmpty( tszDateTimeZone ) )
                            tszDateTimeZone = vRow.Cells[ mszUnitIdColumn ].Value.ToString();

                        // convert local time zone date/time to UTC based on time zone selected.
                        string tszDate = vRow.Cells[ mszDateTimeStampColumn ].Value.ToString();
                        // Everything from the first '.' onward is dropped before parsing; a '.' at
                        // index 0 leaves the text unchanged.
                        int vIndex = tszDate.IndexOf( '.' );
                        if ( 0 < vIndex )
                            tszDate = tszDate.Substring( 0, vIndex );

                        Date vDate = new Date();
                        vDate.ConvertStringToDate( tszDate, vDateFormat );

                        // The time column must hold three ':'-separated parts, e.g. "05:30:00"
                        // gives 5, 30, 0. Fewer parts, or a value outside 0 to 255, throws and
                        // ends the whole pass through the outer catch.
                        string[] tTimeArrary = vRow.Cells[ mszTimeZoneColumn ].Value.ToString().Split( ':' );
                        Time vTime = new Time( Convert.ToByte( tTimeArrary[ 0 ] ),
                                               Convert.ToByte( tTimeArrary[ 1 ] ),
                                               Convert.ToByte( tTimeArrary[ 2 ] ) );

                        Date vDateUtc = new Date();
                        Time vTimeUTC = new Time();
                        // Reads the row's date and time as being in the chosen zone and converts
                        // them to the UTC pair stored in the log file.
                        Utilities.ConvertTZtoUTC( vDate, vTime, vEvenLogTimeZone, ref vDateUtc, ref vTimeUTC );

                        // A row of the same unit joins the current group; a different unit first
                        // flushes the group so far, then starts a new group with this row.
                        if ( tszDateTimeZone == vRow.Cells[ mszUnitIdColumn ].Value.ToString() )
                        {
                            tReference.Add( Tuple.Create< Date, string > ( vDateUtc, vTimeUTC.AsString() ) );

                            // set the row's reference to the selected reference.
                            vRow.Cells[ mszReferenceColumn ].Value = mszReference;
                        }
                        else
                        {
                            if ( 0 < tReference.Count )
                            {
                                // read the logging data structure from the log file
                                string tszLogingFileName = CALVERENLoggingData.FileName( tszDateTimeZone, mszLogFilePostfix );
                                // The file name is built from the previous unit id, so this must
                                // happen before tszDateTimeZone is replaced below.
                                CALVERENLoggingData tLoggingData = new CALVERENLoggingData();
                                CALVERENLoggingData.Read( tszLogingFileName, ref tLoggingData );

                                // update reference value
                                // based on the updated reference.
                                tLoggingData.UpdateLogReference( tReference, mszReference );

                                // update the datalog file with the new reference value.
                                tLoggingData.Write( tszLogingFileName );

                                // clear the reference
                                tReference.Clear();

                                // save the new time zone
                                tszDateTimeZone = vRow.Cells[ mszUnitIdColumn ].Value.ToString();

                                // add new reference
                                tReference.Add( Tuple.Create< Date, string >( vDateUtc, vTimeUTC.AsString() ) );
 
                                // set the row's reference to the selected reference.
                                vRow.Cells[ mszReferenceColumn ].Value = mszReference;
                            }
                        }
                    }
                }

                // Flushes the final group, which the loop never writes because no later unit
                // change follows it.
                if ( 0 < tReference.Count )
                {
                    // read the logging data structure from the log file
                    string tszLogingFileName = CALVERENLoggingData.FileName( tszDateTimeZone, mszLogFilePostfix );
                    CALVERENLoggingData tLoggingData = new CALVERENLoggingData();
                    CALVERENLoggingData.Read( tszLogingFileName, ref tLoggingData );

                    // update reference value
                    // based on the updated reference.
                    tLoggingData.UpdateLogReference( tReference, mszReference );

                    // update the datalog file with the new reference value.
                    tLoggingData.Write( tszLogingFileName );

                    // clear the reference
                    tReference.Clear();
                }

                // update selected row's reference
                MethodInvoker vDelegateUpdateRowReference = new MethodInvoker( UpdateRowReference );

                // Control.Invoke runs UpdateRowReference synchronously on the thread that owns the
                // form's handle, before the grid is repopulated.
                this.Invoke( vDelegateUpdateRowReference );

                // Refresh data grid.
                PopulateDataGrid();
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("CALVERENDataForm.PopulateDataGridWithReference: ", exception);
            }
        }

        /// <summary>
        /// Applies the field selections to the active dataset.
        /// </summary>
        public void ApplyFieldSelection()
        {
            // Narrows the shared data table to the visible field list and orders its columns by
            // display index; the grid itself is not touched here.
            try
            {
                List<string> tFields = new List<string>();
                DataCollectionData.DataCollectionData.Instance.GetVisibleFields(ref tFields);

                int vFieldCount = tFields.Count;
                // Nothing is removed or reordered when there are no visible fields, no columns or
                // no rows, so an empty field list never strips the table bare.
                if ((0 == vFieldCount) || (0 == CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Count) ||
                    (0 == CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Rows.Count))
                {
                    return;
                }

                // remove hidden columns from data table
                List<DataColumn> vColumnsToBeDeleted = new List<DataColumn>();

                // Columns are gathered first and removed in a second loop, because removing from a
                // DataColumnCollection while enumerating it throws InvalidOperationException.
                foreach (DataColumn vColumn in CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns)
                {
                    string vName = vColumn.ColumnName;
                    // List.Contains compares names exactly, so a field whose name differs only in
                    // case is removed.
                    if (!tFields.Contains(vName))
                    {
                        vColumnsToBeDeleted.Add(vColumn);
                    }
                }

                foreach (DataColumn vDataColumn in vColumnsToBeDeleted)
                {
                    // delete column
                    CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns.Remove(vDataColumn);
                }

                vColumnsToBeDeleted.Clear();

                // Reorder data table's columns based on their display index.
                for (int vDisplayIndex = 0; vDisplayIndex < vFieldCount; vDisplayIndex++)
                {
                    // SetOrdinal runs for indexes 0 upward, so each call fixes one slot and pushes
                    // the rest right. From A, B, C with display order C, A, B, index 0 moves C
                    // first, giving C, A, B, and the later calls change nothing. A name the table
                    // lacks yields a null column and throws, leaving the later columns where they
                    // are.
                    string tszName = DataCollectionData.DataCollectionData.Instance.GetNameFromDisplayIndex(vDisplayIndex);

                    CALVERENDataTable.CALVERENDataTable.Instance.mDataTable.Columns[tszName].SetOrdinal(vDisplayIndex);
                }
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("CALVERENDataForm.ApplyFieldSelection: ", exception);
            }
        }
#endregion


#region Event Handlers
		/// <summary>
		/// Both handlers only request focus; the closing handler does not cancel the close.
		/// </summary>
		private void CALVERENDataForm_Deactivate(object sender, EventArgs e)
		{
			this.Focus();
		}

		private void CALVERENDataForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			this.Focus();

			// the watchdog stops with the form
			mLoggAnalysisThreadSignal.Set();
		}

		/// <summary>
		/// With Control held, F2 opens help and F3 shows the form's Tag text in a version box;
		/// without Control, F5 refreshes the data. Setting Handled stops further processing of
		/// those keys, and other keys pass through untouched.
		/// </summary>
		private void CALVERENDataForm_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				if (e.Control)
				{
					switch (e.KeyCode)
					{
						case Keys.F2:
						case Keys.F3:
						{
							// The inner switch separates the two keys that the outer case groups
							// together.
							switch (e.KeyCode)
							{
								case Keys.F2:
								{
									// Both keys use the form's Tag as text, so a null Tag throws
									// and is logged instead of showing anything.
									Utilities.LaunchHelp(this.Tag.ToString());

									e.Handled = true;
									break;
								}

								case Keys.F3:
								{
									DialogResult vDialogResult =
										MessageBox.Show(this.Tag.ToString(),
											"CALVEREN Version",
											MessageBoxButtons.OK,
											MessageBoxIcon.Information);

									e.Handled = true;
									break;
								}
							}
							break;
						}
					}
				}
				else
				{
					switch (e.KeyCode)
					{
						case Keys.F5:
						{
							DCGetData();

							e.Handled = true;
							break;
						}
					}
				}
			}
			catch (Exception exception)
			{
				ExceptionLog.Instance.Write("CALVERENDataForm.CALVERENDataForm_KeyDown: ", exception);
			}
		}

        /// <summary>
        /// mszReference must be set before DoGetReferenceData runs; PopulateDataGridWithReference
        /// writes this same field into the rows and log files.
        /// </summary>
        private void mReferenceDropDownButton_DropDownReferenceSelectedEvent(object sender, ValtaVan.Event.ReferenceEventArgs e)
        {
            try
            {
                referenceButton.HideDropDown();

                // set reference for datalog file(s)
                mszReference = e.mszReference;

                // update reference for datalog files
                DoGetReferenceData();
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("CALVERENDataForm.mReferenceDropDownButton_DropDownReferenceSelectedEvent: ", exception);
            }
        }

        private void mCancelStyleButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Restores the text box from the reference cell of the first entry in
                // SelectedRows; with no selection the index throws and the text stays as typed.
                referenceControl.Text = dgvDataSpreadSheet.SelectedRows[ 0 ].Cells[ mszReferenceColumn ].Value.ToString();
            }
            catch ( Exception exception )
            {
                ExceptionLog.Instance.Write( "CALVERENDataForm.mCancelStyleButton_Click: ", exception );
            }
        }

        private void mReferenceTextBox_GotFocus( object sender, EventArgs e )
        {
            referenceControl.SetFocus();
        }

		private void mDataGridView_SelectionChanged(object sender, EventArgs e)
		{
            try
            {
                // Both captions join a localized tag, falling back to the English text, with the
                // selected count, e.g. three rows give ": 3 rows selected" after the tag.
                referenceButton.Text = LanguageData.Instance.GetTagFromName("iViewMapLocations",
                    "View Map Locations") + ": " + this.dgvDataSpreadSheet.SelectedRows.Count +
                    " rows selected";

                mToolStripExportSelectedLocationMessage.Text = LanguageData.Instance.GetTagFromName("iExportSelected",
                    "Export Selected") + ": " + this.dgvDataSpreadSheet.SelectedRows.Count +
                    " rows selected";

                // PopulateDataSet runs before the saved offset is put back, so the restore undoes
                // the horizontal reset that the refresh causes.
                PopulateDataSet();
                dgvDataSpreadSheet.HorizontalScrollingOffset = mHorizontalScrollingOffset;
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("CALVERENDataForm.mDataGridView_SelectionChanged: ", exception);
            }
        }

		/// <summary>
		/// Track when the user has scrolled so that the previous scroll location can
		/// be restored after a mouse selection is handled. This event is called when
		/// the mouse up event is received.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mDataGridView_Scroll(object sender, ScrollEventArgs e)
		{
			try
			{
				// Vertical scrolling neither records an offset nor clears the selection flag, so
				// the flag waits for the next horizontal event.
				if (ScrollOrientation.HorizontalScroll == e.ScrollOrientation)
				{
					// This method is called when a mouse selection happened to
					// change the selected rows. This causes the scroll bar to reset
					// in the X direction, which makes it annoying for the user.
					// Therefore, this property is set to record whether the above
					// senario happened.
					if (mSelectionChanged)
					{
						// The selection changed by calling mDataGridView_SelectionChanged
						// which resulted in a reset of the scroll position. Don't let
						// that change the mHorizontalScrollingOffset because we want there
						// to be something to restore with we reset it.
						mSelectionChanged = false;
					}
					else
					{
						// The normal case resulted from the user using the scroll bar.
						mHorizontalScrollingOffset = e.NewValue;
					}
				}
			}
			catch (Exception exception)
			{
				ExceptionLog.Instance.Write("CALVERENDataForm.mDataGridView_Scroll: ", exception);
			}
		}

		/// <summary>
		/// Flag is set to check when the user changes the selection to determine
		/// if they changed the selection with a mouse click or the keyboard. This
		/// is used to restore the posiition of the scroll bar which will reset value
		/// when the mouse is used to change the selection because that calls a method
		/// to update the data table which resets the scroll bar in the X direction.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mDataGridView_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
		{
			// The flag becomes true for any change of the selected state, whether select or
			// deselect, and false for every other state change, such as visibility.
			try
			{
				// captured the fact that the state was changed to selected.
				mSelectionChanged = (DataGridViewElementStates.Selected == e.StateChanged);
			}
			catch (Exception exception)
			{
				ExceptionLog.Instance.Write("CALVERENDataForm.mDataGridView_RowStateChanged: ", exception);
			}
		}

		private void mFilterTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			try
			{
				// Enter in the filter box applies the filter through the same path as the Apply
				// button.
				if ('\r' == e.KeyChar)
				{
					mApplyFilterStyleButton_Click(sender, new EventArgs());
				}
			}
			catch (Exception exception)
			{
				ExceptionLog.Instance.Write("CALVERENDataForm.mFilterTextBox_KeyPress: ", exception);
			}
		}

		private void mApplyFilterStyleButton_Click(object sender, EventArgs e)
		{
			try
			{
				// Filter field and text are already stored by the change handlers; applying only
				// reloads the data with them.
				DCGetData();
			}
			catch (Exception exception)
			{
				ExceptionLog.Instance.Write("CALVERENDataForm.mApplyFilterStyleButton_Click: ", exception);
			}
		}

		private void mRemoveFilterStyleButton_Click(object sender, EventArgs e)
		{
			try
			{
				// Clearing the text box and resetting the index also fire their change handlers,
				// which empty the same fields again, so the result does not depend on the order of
				// these lines. An empty combo box throws on the index, and the refresh is then
				// skipped.
				m_FilterModule = string.Empty;
				m_FilterValue = string.Empty;
				tbFilterValue.Clear();
				cbFilterOn.SelectedIndex = 0;

				DCGetData();
			}
			catch (Exception exception)
			{
				ExceptionLog.Instance.Write("CALVERENDataForm.mRemoveFilterStyleButton_Click: ", exception);
			}
		}

		private void mFilteredTextBox_TextChanged(object sender, EventArgs e)
		{
			try
			{
				// Only stores the text; nothing is filtered until DCGetData runs.
				m_FilterValue = tbFilterValue.Text;
			}
			catch (Exception exception)
			{
				ExceptionLog.Instance.Write("CALVERENDataForm.mFilteredTextBox_TextChanged: ", exception);
			}
		}

		private void mFilterFieldComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				// Index 0 is the none entry that CreateFilter adds first, so choosing it clears
				// both field and text; other indexes store a grid column's header text.
				if (0 == cbFilterOn.SelectedIndex)
				{
					m_FilterModule = string.Empty;

					tbFilterValue.Clear();
				}
				else
				{
					m_FilterModule = cbFilterOn.SelectedItem.ToString();
				}
			}
			catch (Exception exception)
			{
				ExceptionLog.Instance.Write("CALVERENDataForm.mFilterFieldComboBox_SelectedIndexChanged: ", exception);
			}
		}
#endregion


#region Implementation
		public void CreateFilter()
		{
			try
			{
				// The list is built once, when it is empty; later calls keep the existing entries
				// even if the grid's columns change.
				if (0 == cbFilterOn.Items.Count)
				{
					cbFilterOn.Items.Clear();

					string tszItem = LanguageData.Instance.GetTagFromName("iNone", "[None]");
					cbFilterOn.Items.Add(tszItem);

					// Headers are added in column index order, not display order, so entry k names
					// grid column k - 1.
					for (int vColumnIndex = 0; vColumnIndex < dgvDataSpreadSheet.Columns.Count; vColumnIndex++)
					{
						cbFilterOn.Items.Add(dgvDataSpreadSheet.Columns[vColumnIndex].HeaderText);
					}

					// Selecting index 0 also fires the selection handler, which clears the filter
					// field and text.
					cbFilterOn.SelectedIndex = 0;
				}
			}
			catch (Exception exception)
			{
				ExceptionLog.Instance.Write("CALVERENDataForm.CreateFilter: ", exception);
			}
		}

        /// <summary>
        /// Evaluates two cosine series in the given angle and returns them as a one-point series,
        /// with the latitude term as x and the longitude term as y.
        /// </summary>
        private XyDataSeries<double, double> GetPosition(float angle)
        {
            // constants do not change
            double K1 = 111132.92;    // latitude calculation term 1
            double K2 = -559.82;    // latitude calculation term 2
            double K3 = 1.175;    // latitude calculation term 3
            double K4 = -0.0023;    // latitude calculation term 4
            double K5 = 111412.84;    // longitude calculation term 1
            double K6 = -93.5;    // longitude calculation term 2
            double K7 = 0.118;    // longitude calculation term 3

            double latitude = 0;  // declare local variable
            double longitude = 0;    // declare local variable

            // The degree input is converted to radians and stored back as float, so 45 becomes
            // about 0.7854 at float precision.
            angle = (float)(angle * Math.PI / 180);        // convert latitude to radians

            // The latitude term uses even multiples of the angle and the longitude term odd
            // multiples; at 0 degrees they come to 111132.92 - 559.82 + 1.175 - 0.0023 =
            // 110574.2727 and 111412.84 - 93.5 + 0.118 = 111319.458.
            latitude = K1 + K2 * Math.Cos(2 * angle) + K3 * Math.Cos(4 * angle) + K4 * Math.Cos(6 * angle);
            longitude = K5 * Math.Cos(angle) + K6 * Math.Cos(3 * angle) + K7 * Math.Cos(5 * angle);

            XyDataSeries<double, double> dataSeriesPosition = new XyDataSeries<double, double>();
            dataSeriesPosition.Append(latitude, longitude);
            return dataSeriesPosition;
        }

        private void mBattery_Click(object sender, EventArgs e)
        {
            // The clicked control is passed on as sender, because ShowBatteryChart picks its
            // columns and chart keys from the button's Name.
            ShowBatteryChart( sender, e );
        }

		/// <summary>
		/// Starts at the first selected visible row, accumulates distance between consecutive grid
		/// rows, and fills voltage and current series keyed by that distance. The rows are taken in the
		/// grid's order, as shown. Nothing here
		/// catches exceptions, so a sender that is not a ToolStripButton, or an
		/// unparsable latitude or longitude throws to the caller.
		/// </summary>
		private void ShowBatteryChart(object sender, EventArgs e)
		{
			List<DataRow> mDataRowCollection = dgvDataSpreadSheet.Rows.Cast<DataGridViewRow>().Select(r => ((DataRowView)r.DataBoundItem).Row).ToList();

			//create the data series you want to plot
			dataSeriesCurrent = new XyDataSeries<double, double>();
			dataSeriesVoltage = new XyDataSeries<double, double>();

            double lat1 = 0, lat2 = 0;
            double lon1 = 0, lon2 = 0;
            double rlat1 = 0, rlat2 = 0;
            double rlon1 = 0, rlon2 = 0;
            double dlat = 0;
            double dlon = 0;
            double haversine = 0;
            double centralAngle = 0;
            double mile = 0;
            double voltage = 0.0;
            double current = 0.0;
            int selectedrow = 0;
            string leg1 = string.Empty;
            string leg2 = string.Empty;

			dataSeriesCurrent.Clear();
			dataSeriesVoltage.Clear();

            //get the starting row
            for (int i = selectedrow; i < mDataRowCollection.Count; i++)
            {
                DataGridViewRow dataGridViewRow = dgvDataSpreadSheet.Rows[i];
                if ((dataGridViewRow.Visible) && (dataGridViewRow.Selected))
                {
                    break;
                }
                selectedrow++;
            }

            // selectedrow ends at the first visible selected row, or at the row count when there
            // is none, in which case no chart is built.
            if (selectedrow >= mDataRowCollection.Count)
            {
                return;
            }

			// The first point sits at distance 0. The mVoltage and mDVoltage buttons read the
			// battery voltage column and the two total buttons read the total one; any other name
			// adds no voltage point.
			if( ((ToolStripButton)sender).Name == "mVoltageStyleButton" ||
				((ToolStripButton)sender).Name == "mDVoltageStyleButton" )
			{
				if (Double.TryParse(mDataRowCollection[selectedrow][mszBatteryVoltageColumn].ToString(),out voltage))
				{
					dataSeriesVoltage.Append(mile, voltage);
				}
			}
			else if (((ToolStripButton)sender).Name == "mTotalVoltageStyleButton" ||
					 ((ToolStripButton)sender).Name == "mDTotalVoltageStyleButton")
			{
				if (Double.TryParse(mDataRowCollection[selectedrow][mszTotalVoltageColumn].ToString(), out voltage))
				{
					dataSeriesVoltage.Append(mile, voltage);
				}
			}

            // The first current point comes from the battery current column, or the discharge
            // column for the two D buttons, as later points do. A TryParse failure skips that
            // point, so the two series can end up with different x values.
            if (Double.TryParse(mDataRowCollection[selectedrow][(((ToolStripButton)sender).Name == "mDVoltageStyleButton" || ((ToolStripButton)sender).Name == "mDTotalVoltageStyleButton") ? mszBatteryCurrentDischargeColumn : mszBatteryCurrentColumn].ToString(),out current))
            {
                dataSeriesCurrent.Append(mile, current);
            }

            for (int i = selectedrow + 1; i < mDataRowCollection.Count; i++)
            {
                DataGridViewRow dataGridViewRow = dgvDataSpreadSheet.Rows[i];
                if (dataGridViewRow.Visible)
                {
                    if (dataGridViewRow.Selected)
                    {
                        //calculate the distance between the previous row's position and this row's position
                        leg1 = mDataRowCollection[i][mszGpsQualityColumn].ToString();
                        // Distance is measured from the directly preceding table row, i - 1, even
                        // when that row is hidden or not selected, so unselected gaps still add to
                        // the total.
                        leg2 = mDataRowCollection[i - 1][mszGpsQualityColumn].ToString();

						// When either row's quality text is "Q", a fixed 50 is added instead of a
						// distance computed from the positions.
						if ((leg1 == "Q") || (leg2 == "Q"))
						{
                            mile = mile + 50;
						}
						else
						{
							lat1 = Double.Parse(mDataRowCollection[i - 1][mszLatitudeColumn].ToString());
							lat2 = Double.Parse(mDataRowCollection[i][mszLatitudeColumn].ToString());

							lon1 = Double.Parse(mDataRowCollection[i - 1][mszLongitudeColumn].ToString());
							lon2 = Double.Parse(mDataRowCollection[i][mszLongitudeColumn].ToString());

							rlat1 = lat1 * Math.PI / 180;
							rlat2 = lat2 * Math.PI / 180;

							rlon1 = lon1 * Math.PI / 180;
							rlon2 = lon2 * Math.PI / 180;

							dlat = rlat2 - rlat1;
							dlon = rlon2 - rlon1;

							// Haversine formula on radian differences, scaled by 6366707. For 0,0
							// to 0,1 degrees, dlon is 0.017453, haversine is about 7.615e-5, the
							// central angle is 0.017453 and the step is about 111120.
							haversine = Math.Pow((Math.Sin( dlat / 2)), 2d) + Math.Cos( rlat1) * Math.Cos(rlat2) * Math.Pow((Math.Sin( dlon / 2 )), 2d);
							centralAngle = 2 * Math.Atan2(Math.Sqrt(haversine), Math.Sqrt(1 - haversine));
							mile += (6366707 * centralAngle);
						}

						if( ((ToolStripButton)sender).Name == "mVoltageStyleButton" ||
							((ToolStripButton)sender).Name == "mDVoltageStyleButton" )
						{
				            if (Double.TryParse(mDataRowCollection[i][mszBatteryVoltageColumn].ToString(),out voltage))
                            {
                                dataSeriesVoltage.Append(mile, voltage);
                            }
						}
						else if (((ToolStripButton)sender).Name == "mTotalVoltageStyleButton" ||
								 ((ToolStripButton)sender).Name == "mDTotalVoltageStyleButton")
						{
							if (Double.TryParse(mDataRowCollection[i][mszTotalVoltageColumn].ToString(), out voltage))
							{
								dataSeriesVoltage.Append(mile, voltage);
							}
						}

						// A name that matches neither pair adds no current point for this row.
						if( ((ToolStripButton)sender).Name == "mVoltageStyleButton" ||
							((ToolStripButton)sender).Name == "mTotalVoltageStyleButton" )
						{
                            if (Double.TryParse(mDataRowCollection[i][mszBatteryCurrentColumn].ToString(),out current))
                            {
                                dataSeriesCurrent.Append(mile, current);
                            }
						}
						else if( ((ToolStripButton)sender).Name == "mDVoltageStyleButton" ||
								 ((ToolStripButton)sender).Name == "mDTotalVoltageStyleButton" )
						{
                            if (Double.TryParse(mDataRowCollection[i][mszBatteryCurrentDischargeColumn].ToString(),out current))
                            {
                                dataSeriesCurrent.Append(mile, current);
                            }
						}
                    }
                }
            }

			// WPF allows only one Application per AppDomain, so the chart app is created only when
			// none exists. Otherwise the series fields are still filled, but nothing further
			// happens in this method.
			if (null == System.Windows.Application.Current)
			{
                SciChartExport.App app = new SciChartExport.App();
				// OnExplicitShutdown keeps the WPF application alive when its windows close, so it
				// ends only through an explicit Shutdown call.
				app.ShutdownMode = System.Windows.ShutdownMode.OnExplicitShutdown;
				SciChartExport.App chart = app;

				// The series are handed over through the application's Properties dictionary under
				// the key Current and either Voltage or TotalVoltage; any name other than the
				// mVoltage and mDVoltage buttons is keyed as TotalVoltage.
				chart.Properties.Add("Current", dataSeriesCurrent);

				if( ((ToolStripButton)sender).Name == "mVoltageStyleButton" ||
					((ToolStripButton)sender).Name == "mDVoltageStyleButton" )
				{
					chart.Properties.Add("Voltage", dataSeriesVoltage);
				}
				else
				{
					chart.Properties.Add("TotalVoltage", dataSeriesVoltage);
				}

                // Once the chart app is created, the voltage button is disabled;
                // nothing in this method turns it back on.
                mVoltageStyleButton.Enabled = false;
			}
		}
#endregion
	}
}
