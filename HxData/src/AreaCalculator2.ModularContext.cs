/*
 * Feeds plate exchanger calculators through a background batch loop, and supplies the predicate
 * objects that pick matching catalogue rows for a modular build. AddItems queues work under
 * syncLock and either wakes the loop through completionSignal or, on the first call, starts
 * processingTask. RunProcessing drains the queue in snapshots and runs each snapshot through
 * Parallel.ForEach with an ItemWorker, which converts items, filters spare results by plate count
 * and hands the rest to results and source. ProcessingState is the flag that workers and loop
 * share to end a run early. The filter classes hold selections made earlier in a build, so each
 * predicate works only once the fields it reads have been set.
 */
using HxData.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

public partial class AreaCalculator2 : CalculatorBase<ExchangerSpecification, CalculationResult3>
{
	internal partial class InputProcessor
	{
		#region Methods

		/// <summary>
		/// Appends to the pending queue and rebuilds itemsView with the new inputs ahead of the
		/// earlier view entries; a view of [A, B] plus inputs [C] becomes [C, A, B]. The view is
		/// replaced with a new list rather than changed, so an older read-only view keeps its
		/// contents. inputs is enumerated twice and should yield the same items both times.
		/// </summary>
		public void AddItems(IEnumerable<PlateExchangerCalculator> inputs)
		{
			lock (syncLock)
			{
				items.AddRange(inputs);
				var temp = new List<PlateExchangerCalculator>(inputs);

				if (itemsView != null)
				{
					temp.AddRange(itemsView);
				}

				itemsView = temp.AsReadOnly();
			}

			// The first call starts the processing task. Later calls set the signal so that a loop
			// waiting on an empty queue resumes before its ten-second timeout.
			if (hasStarted)
			{
				completionSignal.Set();
			}
			else
			{
				hasStarted = true;
				processingTask.Start();
			}
		}

		/// <summary>
		/// Runs on processingTask until one of three things happens: the queue is empty and
		/// IsPaused is true, cancelCheck reports cancellation, or a batch is stopped. Each pass
		/// snapshots items under the lock and clears it, so items added while a batch runs form the
		/// next batch.
		/// </summary>
		private void RunProcessing()
		{
			var state = new ProcessingState();
			state.owner = this;
			hasStarted = true;
			var result = default(ParallelLoopResult);
			state.keepRunning = false;

			while (items.Count > 0 || !IsPaused)
			{
				state.keepRunning = true;

				// With nothing queued, the loop waits for AddItems to set the signal, or at most
				// ten seconds. It then re-checks the loop condition, so a pause can still end the
				// run.
				if (items.Count == 0)
				{
					completionSignal.Reset();
					completionSignal.Wait(TimeSpan.FromSeconds(10));
					continue;
				}

				// A fresh worker for each batch keeps processedCount counting within one batch
				// only.
				var worker = new ItemWorker();
				worker.state = state;

				// Cancellation is checked before the snapshot is taken, so queued items stay in
				// items when the run ends this way.
				if (cancelCheck())
				{
					state.keepRunning = false;
					break;
				}

				List<PlateExchangerCalculator> input;

				lock (syncLock)
				{
					input = new List<PlateExchangerCalculator>(items);
					items.Clear();
				}

				worker.processedCount = 0;
				// Blocks until every item in the snapshot has been handled or a worker has called
				// Stop; in the latter case result.IsCompleted is false.
				result = Parallel.ForEach(input, parallelOptions, worker.ProcessItem);

				// A stopped batch ends the run, whether cancellation or the spiral limit stopped it.
				if (!state.keepRunning || !result.IsCompleted)
				{
					state.keepRunning = false;
					break;
				}
			}

			// keepRunning is false if no batch ever started, or if cancellation or a stopped batch
			// ended the run.
			if (state.keepRunning)
			{
				while (!result.IsCompleted)
				{
					Thread.SpinWait(1000);
				}
			}
		}

		#endregion Methods

		/// <summary>
		/// One instance is shared by the loop and every worker of a run. A worker clears
		/// keepRunning to make RunProcessing stop after the current batch, and owner gives workers
		/// the processor's converter, callback, results and source.
		/// </summary>
		internal sealed class ProcessingState
		{
			public bool keepRunning;
			public InputProcessor owner;
		}

		/// <summary>
		/// Carries per-batch state into Parallel.ForEach. ProcessItem runs on several threads at
		/// once, and every call passes this worker's processedCount to AddCandidate by reference.
		/// </summary>
		internal sealed class ItemWorker
		{
			public ProcessingState state;
			public int processedCount;

			public void ProcessItem(PlateExchangerCalculator item, ParallelLoopState loopState)
			{
				// Subscribing here makes each completion of the item's calculation options report
				// progress through the owner's callback.
				item.CalcOptions.Completed += new EventHandler(OnItemChanged);

				// converter turns the calculator into a result. A null result skips storing and
				// the limit checks and goes straight to the cancellation check.
				var output = state.owner.converter(item);
				state.owner.callback();

				if (output != null)
				{
					// Spare results are dropped when the plate count exceeds the limit for their
					// model: over 177 for GL model 13, over 110 for UX model 5, and over 300 for
					// any model. For example, 200 plates is dropped for GL model 13 but kept for
					// other models. A dropped result returns before the cancellation check below.
					if (item.InputData.IsSpareFlag)
					{
						if (output.Calculator.ModelComb.Model.FamilyCode.Code == HxData.Model.FamilyCodes.GL && output.Calculator.ModelComb.Model.model == 13 && output.State.NoOfPlates > 177)
						{
							return;
						}
						if (output.Calculator.ModelComb.Model.FamilyCode.Code == HxData.Model.FamilyCodes.UX && output.Calculator.ModelComb.Model.model == 5 && output.State.NoOfPlates > 110)
						{
							return;
						}
						if (output.State.NoOfPlates > 300)
						{
							return;
						}

						state.owner.results.Add(output);
						state.owner.source.AddCandidate(output, ref processedCount);
					}
					else
					{
						state.owner.results.Add(output);
						state.owner.source.AddCandidate(output, ref processedCount);
					}

					// For spiral inputs, once processedCount as updated by AddCandidate is above
					// 20000, the batch stops and keepRunning is cleared. RunProcessing then ends
					// after this batch instead of taking another.
					if (item.InputData.IsSpiral && processedCount > 20000)
					{
						state.keepRunning = false;
						loopState.Stop();
						return;
					}
				}

				// Stop ends the batch early; result.IsCompleted then becomes false and
				// RunProcessing leaves its loop.
				if (state.owner.cancelCheck())
				{
					loopState.Stop();
				}
			}

			private void OnItemChanged(object sender, EventArgs e)
			{
				state.owner.callback();
			}
		}
	}

	/// <summary>
	/// Predicate for shell cover plates: a plate matches only when it is offered at
	/// productionLocation and both its shell and cover plate material codes equal the stored ones.
	/// </summary>
	private sealed class CoverPlateFilter
	{
		public ProductionLocation productionLocation;
		public MetalMatlCode shellMatlCode;
		public MetalMatlCode coverPlateMatlCode;

		public bool MatchesCoverPlate(ShellCoverPlate cp)
		{
			if (cp.HasProductionLocation(productionLocation))
			{
				if (cp.ShellMatlCode == shellMatlCode)
				{
					return cp.CoverPlateMatlCode == coverPlateMatlCode;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// Holds the calculator, plate limits and specification for one build. MatchesPlate accepts a
	/// modular plate row only with the same model combination, plate material and plate thickness
	/// as plateItem.
	/// </summary>
	private sealed class BuildContext
	{
		public ModularSpwModel plateLimits;
		public PlateExchangerCalculator plateItem;
		public ExchangerSpecification modelSet;

		public bool MatchesPlate(HxData.Model.ModularPlate mp)
		{
			if (mp.modelCombId == plateItem.ModelComb.modelCombId)
			{
				if (mp.materialId == plateItem.PlateMatlCode.codeId)
				{
					return mp.plateThicknessId == plateItem.PlateThickness.plateThicknessId;
				}
			}
			return false;
		}

		public bool MatchesSuperMaxModel(HxData.Model.ModularSuperMaxModels msmm)
		{
			return msmm.modelCombId == plateItem.ModelComb.modelCombId;
		}
	}

	/// <summary>
	/// Accumulates the catalogue rows chosen so far for one modular build. Each Matches or Exceeds
	/// method is a predicate for a later lookup and compares a candidate row with fields set by
	/// earlier steps. Order matters: modularPlate and pressureClassCode feed the shell length map,
	/// the map feeds the shell, and modularShell feeds most later parts. A predicate used before
	/// its fields are set reads null fields.
	/// </summary>
	private sealed class ModularContext
	{
		public BuildContext context;
		public int outletIndex;
		public int inletIndex;
		public int nominalSizeId;
		public int plateSizeId;
		public MetalMatlCodes shellMaterial;
		public int pipeScheduleId;
		public HxData.Model.ModularPlate modularPlate;
		public IEnumerable<ModularSuperMaxModels> modularSupermaxModel;
		public PressureClassCodes modularPressureClassCode;
		public IEnumerable<PressureClassCode> pressureClassCode;
		public string plateTheta;
		public HxData.Model.ModularShellLengthPlateMap modularShellLengthPlateMap;
		public HxData.Model.ModularShell modularShell;
		public IOrderedEnumerable<HxData.Model.modularCoreClosing> modularClampingPlate;
		public int engineeringStandardId;
		public HxData.Model.ModularEndConnection modularPlateConnection;
		public HxData.Model.ModularEndConnection modularShellConnection;
		public HxData.Model.ModularFittings modularShellFitting;
		public IEnumerable<ModularFlowControl> modularFlowControl;
		public HxData.Model.ModularReinforcementPad modularReinforcementPad;
		public IEnumerable<HxData.Model.ModularTieRodAssy> modularTieRodAssy;
		public IEnumerable<ModularBypassPrevention> modularBypassPrevention;

		/// <summary>
		/// The nominal size predicates all test Dimension1 against nominalSizeId. The Matches forms
		/// test equality and the Exceeds forms test strictly greater; with nominalSizeId 4, a size
		/// of 4 matches and 5 exceeds.
		/// </summary>
		public bool MatchesNominalSize(DesignSize item)
		{
			return item.Dimension1 == nominalSizeId;
		}

		public bool MatchesNominalSizeEntry(DesignSize item)
		{
			return item.Dimension1 == nominalSizeId;
		}

		public bool ExceedsNominalSize(DesignSize item)
		{
			return item.Dimension1 > nominalSizeId;
		}

		public bool MatchesNominalSizeItem(DesignSize item)
		{
			return item.Dimension1 == nominalSizeId;
		}

		public bool MatchesNominalSizeRecord(DesignSize item)
		{
			return item.Dimension1 == nominalSizeId;
		}

		public bool ExceedsNominalSizeRecord(DesignSize item)
		{
			return item.Dimension1 > nominalSizeId;
		}

		/// <summary>
		/// The same tests against plateSizeId, the size the plate-side fittings below are matched
		/// on.
		/// </summary>
		public bool MatchesPlateSize(DesignSize item)
		{
			return item.Dimension1 == plateSizeId;
		}

		public bool MatchesPlateSizeEntry(DesignSize item)
		{
			return item.Dimension1 == plateSizeId;
		}

		public bool ExceedsPlateSize(DesignSize item)
		{
			return item.Dimension1 > plateSizeId;
		}

		public bool MatchesPressureClass(PressureClassCode cdr)
		{
			return cdr.Code == modularPressureClassCode;
		}

		/// <summary>
		/// Takes the pressure class from the first entry of pressureClassCode, so that sequence
		/// must not be empty. A map row qualifies only if it holds at least the current plate count
		/// from plateLimits: with a count of 120, a 150-plate row passes and a 100-plate row is
		/// rejected. Diameter, thickness and theta must equal the chosen plate's.
		/// </summary>
		public bool MatchesShellLengthPlateMap(HxData.Model.ModularShellLengthPlateMap modularMap)
		{
			if (modularMap.pressureClassId == Enumerable.First<PressureClassCode>(pressureClassCode).codeId)
			{
				if (modularMap.plateDiameterId != modularPlate.plateDiameterId) return false;
				if (modularMap.plateThicknessId != modularPlate.plateThicknessId) return false;
				if (modularMap.numOfPlates < ((CalcState)context.plateLimits).PlateCount) return false;
				return modularMap.plateTheta == plateTheta;
			}
			return false;
		}

		/// <summary>
		/// Shell rows are keyed by the pressure class, diameter and shell length of the chosen map
		/// row, then filtered by shell material.
		/// </summary>
		public bool MatchesShell(HxData.Model.ModularShell modularShell)
		{
			if (modularShell.pressureClassId == modularShellLengthPlateMap.pressureClassId &&
				modularShell.plateDiameterId == modularShellLengthPlateMap.plateDiameterId &&
				modularShell.shellLengthId == modularShellLengthPlateMap.shellLengthId)
			{
				return modularShell.ShellMaterial.Code == shellMaterial;
			}
			return false;
		}

		/// <summary>
		/// Takes the diameter from the chosen shell but the thickness from the chosen plate.
		/// </summary>
		public bool MatchesCoreClosingSize(HxData.Model.modularCoreClosing modularCoreClosing)
		{
			return modularCoreClosing.plateDiameterId == modularShell.plateDiameterId && modularCoreClosing.plateThicknessId == modularPlate.plateThicknessId;
		}

		/// <summary>
		/// Requires the shell's diameter and material and the fixed thickness id 23, whatever the
		/// plate thickness.
		/// </summary>
		public bool MatchesCoreClosingMaterial(HxData.Model.modularCoreClosing modularCoreClosing)
		{
			if (modularCoreClosing.plateDiameterId == modularShell.plateDiameterId)
			{
				if (modularCoreClosing.ShellMaterial == modularShell.ShellMaterial)
				{
					return modularCoreClosing.plateThicknessId == 23;
				}
			}
			return false;
		}

		public bool MatchesDeadManPlate(HxData.Model.ModularDeadManPlate modularDeadPlate)
		{
			return modularDeadPlate.plateDiameterId == modularShell.plateDiameterId && modularDeadPlate.ShellMaterialId == modularShell.ShellMaterial.codeId;
		}

		/// <summary>
		/// Compares the last character of the part number text before its first '-' with the model
		/// number of the first super max model; a part number "AB3-10" gives "3" and matches model
		/// number 3.
		/// </summary>
		public bool MatchesEndConnectionPart(HxData.Model.ModularEndConnection modularEndConnection)
		{
			string checkModularModel = Enumerable.First<String>(modularEndConnection.partNo.Split('-')).ToCharArray().Last().ToString().Trim();
			string actualModularModule = Enumerable.FirstOrDefault<ModularSuperMaxModels>(modularSupermaxModel).modularModelNo.ToString().Trim();

			return checkModularModel == actualModularModule;
		}

		/// <summary>
		/// A shell-side end connection must match the nominal size, the shell material and the pipe
		/// schedule, and its part number prefix must equal the text for key 85104.
		/// </summary>
		public bool MatchesEndConnection(HxData.Model.ModularEndConnection modularEndConnection)
		{
			if (modularEndConnection.FittingSize.nominalSizeId == nominalSizeId)
			{
				if (Enumerable.First<String>(modularEndConnection.partNo.Split('-')).ToString().Trim() == StringTable.GetText2(85104))
				{
					if (modularEndConnection.ShellMaterialId == modularShell.ShellMaterial.codeId)
					{
						return modularEndConnection.pipeThicknessScheduleId == pipeScheduleId;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Plate-side fittings use plateSizeId and the plate material, while the shell-side group
		/// further down uses nominalSizeId and the shell material. The fitting type comes from the
		/// first inlet nozzle type of the side at inletIndex.
		/// </summary>
		public bool MatchesFittingsInlet(HxData.Model.ModularFittings modularFittings)
		{
			if (modularFittings.FittingSize.nominalSizeId == plateSizeId)
			{
				if (modularFittings.fittingTypeID == Enumerable.First<ConnectionCode>(context.modelSet.Sides[inletIndex].NozzleTypeInlet).codeId)
				{
					if (modularFittings.engineeringStandardId == engineeringStandardId)
					{
						return modularFittings.ShellMaterialId == modularPlate.materialId;
					}
				}
			}
			return false;
		}

		public bool MatchesFittingsDescription(HxData.Model.ModularFittings modularFittings)
		{
			if (modularFittings.FittingSize.nominalSizeId == plateSizeId)
			{
				if (modularFittings.description.Trim().StartsWith(StringTable.GetText2(35047)))
				{
					return modularFittings.ShellMaterialId == modularPlate.materialId;
				}
			}
			return false;
		}

		/// <summary>
		/// Needs modularPlateConnection to be set first, since the pipe schedule is taken from it.
		/// </summary>
		public bool MatchesFittingsPipeSchedule(HxData.Model.ModularFittings modularFittings)
		{
			if (modularFittings.FittingSize.nominalSizeId == plateSizeId)
			{
				if (modularFittings.pipeThicknessScheduleId == modularPlateConnection.pipeThicknessScheduleId)
				{
					if (modularFittings.description.Trim().StartsWith(StringTable.GetText2(89693)))
					{
						return modularFittings.ShellMaterialId == modularPlate.materialId;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// The fitting type comes from the first NozzleTypeInlet entry of the side at outletIndex.
		/// </summary>
		public bool MatchesFittingsOutlet(HxData.Model.ModularFittings modularFittings)
		{
			if (modularFittings.FittingSize.nominalSizeId == nominalSizeId)
			{
				if (modularFittings.fittingTypeID == Enumerable.First<ConnectionCode>(context.modelSet.Sides[outletIndex].NozzleTypeInlet).codeId)
				{
					if (modularFittings.engineeringStandardId == engineeringStandardId)
					{
						return modularFittings.ShellMaterialId == modularShell.materialId;
					}
				}
			}
			return false;
		}

		public bool MatchesFittingsDescriptionShell(HxData.Model.ModularFittings modularFittings)
		{
			if (modularFittings.FittingSize.nominalSizeId == nominalSizeId)
			{
				if (modularFittings.description.Trim().StartsWith(StringTable.GetText2(35047)))
				{
					return modularFittings.ShellMaterialId == modularShell.materialId;
				}
			}
			return false;
		}

		/// <summary>
		/// Needs modularShellConnection to be set first, since the pipe schedule is taken from it.
		/// </summary>
		public bool MatchesFittingsShellConnection(HxData.Model.ModularFittings modularFittings)
		{
			if (modularFittings.FittingSize.nominalSizeId == nominalSizeId)
			{
				if (modularFittings.pipeThicknessScheduleId == modularShellConnection.pipeThicknessScheduleId)
				{
					if (modularFittings.description.Trim().StartsWith(StringTable.GetText2(89693)))
					{
						return modularFittings.ShellMaterialId == modularShell.materialId;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// An end cover must agree with the shell on material, diameter, pressure class and shell
		/// thickness, and with the build's engineering standard.
		/// </summary>
		public bool MatchesEndCover(HxData.Model.ModularEndCover modularEndCover)
		{
			if (modularEndCover.MetalMatlCode.codeId == modularShell.ShellMaterial.codeId)
			{
				if (modularEndCover.plateDiameterId == modularShell.plateDiameterId)
				{
					if (modularEndCover.pressureClassId == modularShell.pressureClassId) 
					{
						if(modularEndCover.shellThicknessId == modularShell.shellThicknessId)
						{
							return modularEndCover.engineeringStandardId == engineeringStandardId;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Flow control rows are chosen by the shell's diameter, material and shell length.
		/// </summary>
		public bool MatchesFlowControl(HxData.Model.ModularFlowControl modularFlowConrol)
		{
			if (modularFlowConrol.plateDiameterId == modularShell.plateDiameterId)
			{
				if (modularFlowConrol.ShellMaterialId == modularShell.ShellMaterial.codeId)
				{
					return modularFlowConrol.shellLengthId == modularShell.shellLengthId;
				}
			}
			return false;
		}

		/// <summary>
		/// The four diverter predicates compare each trimmed assembly part number with the trimmed
		/// part number of the first modularFlowControl entry, so that sequence must hold at least
		/// one row.
		/// </summary>
		public bool MatchesFlowDiverterLower(HxData.Model.ModularFlowDiverterlower modularFlowDiverterLower)
		{
			return modularFlowDiverterLower.assemblyPartNo.Trim() == Enumerable.First<ModularFlowControl>(modularFlowControl).partNo.Trim();
		}

		public bool MatchesFlowDiverterUpper(HxData.Model.ModularFlowDiverterUpper modularFlowDiverterUpper)
		{
			return modularFlowDiverterUpper.assemblyPartNo.Trim() == Enumerable.First<ModularFlowControl>(modularFlowControl).partNo.Trim();
		}

		public bool MatchesFlowDiverterSingle(HxData.Model.ModularFlowDiverterSingle modularFlowDiverterSingle)
		{
			return modularFlowDiverterSingle.assemblyPartNo.Trim() == Enumerable.First<ModularFlowControl>(modularFlowControl).partNo.Trim();
		}

		public bool MatchesFlowDiverterSymmetrical(HxData.Model.ModularFlowDiverterSymetrical modularFlowDiverterSymetrical)
		{
			return modularFlowDiverterSymetrical.assemblyPartNo.Trim() == Enumerable.First<ModularFlowControl>(modularFlowControl).partNo.Trim();
		}

		/// <summary>
		/// The default bracket requires the fixed material id 1 whatever the shell material; the
		/// next predicate requires the shell's own material instead.
		/// </summary>
		public bool MatchesLegBracketDefault(HxData.Model.modularLegBracket modularlegbracket)
		{
			if (modularlegbracket.plateDiameterId == modularShell.plateDiameterId)
			{
				return modularlegbracket.MaterialId == 1;
			}
			return false;
		}

		public bool MatchesLegBracketMaterial(HxData.Model.modularLegBracket modularlegbracket)
		{
			if (modularlegbracket.plateDiameterId == modularShell.plateDiameterId)
			{
				return modularlegbracket.MaterialId == modularShell.ShellMaterial.codeId;
			}
			return false;
		}

		/// <summary>
		/// Lugs and hinge lugs are both chosen by shell diameter alone.
		/// </summary>
		public bool MatchesLug(HxData.Model.ModularLug modularLug)
		{
			return modularLug.plateDiameterId == modularShell.plateDiameterId;
		}

		public bool MatchesHingeLug(HxData.Model.ModularLug modularLug)
		{
			return modularLug.plateDiameterId == modularShell.plateDiameterId;
		}

		/// <summary>
		/// Needs modularShellConnection to be set, as the pad's fitting size must equal that
		/// connection's; the diameter comes from the plate, the thickness and material from the
		/// shell.
		/// </summary>
		public bool MatchesReinforcementPad(HxData.Model.ModularReinforcementPad modularReinforcement)
		{
			if (modularReinforcement.plateDiameterId == modularPlate.plateDiameterId)
			{
				if (modularReinforcement.engineeringStandardId == engineeringStandardId)
				{
					if (modularReinforcement.shellThicknessId == modularShell.shellThicknessId)
					{
						if (modularReinforcement.ShellMaterialId == modularShell.materialId)
						{
							return modularReinforcement.fittingSizeId == modularShellConnection.fittingSizeId;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Uses the first row of modularClampingPlate, so the ordering of that sequence decides
		/// which core closing thickness the tie rod assembly must have. The rod and washer
		/// predicates then take their ids from the first chosen assembly.
		/// </summary>
		public bool MatchesTieRodAssy(HxData.Model.ModularTieRodAssy modularTieRodAssy)
		{
			if (modularTieRodAssy.plateDiameterId == modularShell.plateDiameterId && modularTieRodAssy.shellLengthId == modularShell.shellLengthId)
			{
				return modularTieRodAssy.coreClosingThicknessId == Enumerable.FirstOrDefault<HxData.Model.modularCoreClosing>(modularClampingPlate).coreClosingThicknessId;
			}
			return false;
		}

		public bool MatchesTieRod(HxData.Model.ModularTieRod modularTieRod)
		{
			return modularTieRod.modularTieRodId == Enumerable.FirstOrDefault<HxData.Model.ModularTieRodAssy>(modularTieRodAssy).modularTieRodId;
		}

		public bool MatchesTieRodWasher(HxData.Model.ModularTieRodWasher modularTieRodWasher)
		{
			return modularTieRodWasher.modularTieRodWasherId == Enumerable.First(modularTieRodAssy).modularTieRodWasherId;
		}

		/// <summary>
		/// Unit supports are chosen by plate diameter; the brace below uses the same model-digit
		/// test as MatchesEndConnectionPart.
		/// </summary>
		public bool MatchesUnitSupport(HxData.Model.ModularUnitSupport modularUnitSupport)
		{
			return modularPlate.plateDiameterId == modularUnitSupport.plateDiameterId;
		}

		public bool MatchesUnitSupportBrace(HxData.Model.ModularUnitSupportBrace modularUnitSupportBrace)
		{
			string checkModularModel = Enumerable.First<String>(modularUnitSupportBrace.partNo.Split('-')).ToCharArray().Last().ToString().Trim();
			string actualModularModule = Enumerable.FirstOrDefault<ModularSuperMaxModels>(modularSupermaxModel).modularModelNo.ToString().Trim();

			return checkModularModel == actualModularModule;
		}

		/// <summary>
		/// Takes plate thickness from plateItem rather than modularPlate, together with the chosen
		/// plate's diameter and corrugation angle. Comb and rope then follow from the first chosen
		/// bypass row.
		/// </summary>
		public bool MatchesBypassPrevention(HxData.Model.ModularBypassPrevention modularBypass)
		{
			if (modularBypass.plateDiameterId == modularPlate.plateDiameterId)
			{
				if (modularBypass.plateThicknessId == context.plateItem.PlateThickness.plateThicknessId)
				{
					return modularBypass.corrugationAngle == modularPlate.corrugationAngle;
				}
			}
			return false;
		}

		public bool MatchesModularComb(HxData.Model.ModularComb modularComb)
		{
			return modularComb.modularCombId == Enumerable.First<ModularBypassPrevention>(modularBypassPrevention).modularCombId;
		}

		public bool MatchesRope(HxData.Model.ModularRope modularRope)
		{
			return modularRope.modularRopeId == Enumerable.First<ModularBypassPrevention>(modularBypassPrevention).modularRopeId;
		}

		public bool MatchesLaborTime(HxData.Model.ModularSPWLaborTime modularSPWLaborTime)
		{
			return modularSPWLaborTime.plateDiameterId == modularPlate.plateDiameterId;
		}
	}

	private sealed class CrossMemberFilter
	{
		public ModularContext filters;
		public BuildContext context;
		public Measurements.Length lengthConverter;

		/// <summary>
		/// A cross member qualifies when its Length is strictly greater than the value of
		/// lengthConverter converted to millimetres.
		/// </summary>
		public bool ExceedsCrossMemberLength(HxData.Model.ModularUnitSupportCrossMember modularUnitSupportCrossMember)
		{
			return modularUnitSupportCrossMember.Length > lengthConverter.Convert(Measurements.LengthType.MilliMeter);
		}
	}

	private sealed partial class FilterState
	{
		public ModularContext Context;
		public BuildContext context;
		public int Sequence;
	}
}
