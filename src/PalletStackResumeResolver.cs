/*
 * Decides whether a work order's latest stack can be resumed or a new one must start. Resolve
 * derives a capacity from the work order, finds the most recently dated SC_Lv2Lv3Table row for the
 * order that has a non-empty Lv3Code, and counts that code's rows. The result is returned as a
 * PalletStackResumeDecision.
 */
using System;
using System.Linq;
using HandyProcess;
using HandyProcess.Models;

namespace ICRSystem
{
    internal sealed class PalletStackResumeDecision
    {
        public int CurrentBoxCount { get; set; }

        public int Capacity { get; set; }

        public bool ForceNewStack { get; set; }

        public string StackCode { get; set; } = string.Empty;

        public bool HasExistingStack { get; set; }

        /// <summary>
        /// Resume only when a stack was found and it is below capacity.
        /// </summary>
        public bool ShouldResume => HasExistingStack && !ForceNewStack;
    }

    internal static class PalletStackResumeResolver
    {
        public static PalletStackResumeDecision Resolve(DBManager manager, WorkOrderModel workOrder)
        {
            if (manager == null)
            {
                throw new ArgumentNullException("manager");
            }

            if (workOrder == null)
            {
                throw new ArgumentNullException("workOrder");
            }

            if (string.IsNullOrWhiteSpace(workOrder.OrderSN))
            {
                throw new InvalidOperationException("当前工单缺少内部工单编号，无法恢复最近一垛。");
            }

            int capacity = GetCapacity(workOrder);
            // Both package numbers zero or negative give capacity 0, which is rejected here.
            if (capacity <= 0)
            {
                throw new InvalidOperationException("当前工单未配置有效的箱/垛包装比例。");
            }

            PalletStackResumeDecision decision = new PalletStackResumeDecision
            {
                Capacity = capacity
            };

            // Rows with a null or empty Lv3Code are skipped, so they never set the latest stack.
            SC_Lv2Lv3Table latest = manager.Instance.Select<SC_Lv2Lv3Table>()
                .Where(a => a.OrderSN == workOrder.OrderSN && a.Lv3Code != null && a.Lv3Code != string.Empty)
                .OrderByDescending(a => a.CodeDate)
                .ToOne();

            if (latest == null)
            {
                // With no matching rows, the decision keeps its defaults: count 0, empty StackCode
                // and ShouldResume false.
                return decision;
            }

            long currentStackBoxCount = manager.Instance.Select<SC_Lv2Lv3Table>()
                .Where(a => a.OrderSN == workOrder.OrderSN && a.Lv3Code == latest.Lv3Code)
                .Count();

            decision.HasExistingStack = true;
            decision.StackCode = latest.Lv3Code;
            // The count is a long, so it is clamped to int.MaxValue instead of overflowing in the
            // cast.
            decision.CurrentBoxCount = currentStackBoxCount > int.MaxValue ? int.MaxValue : (int)currentStackBoxCount;
            // For example, capacity 20 with 20 counted rows forces a new stack, while 12 rows
            // resumes it.
            decision.ForceNewStack = currentStackBoxCount >= capacity;
            return decision;
        }

        public static int GetCapacity(WorkOrderModel workOrder)
        {
            if (workOrder == null)
            {
                return 0;
            }

            // Lv1GradePackageNumbers is used only when Lv2GradePackageNumbers is not positive.
            return workOrder.Lv2GradePackageNumbers > 0
                ? workOrder.Lv2GradePackageNumbers
                : workOrder.Lv1GradePackageNumbers;
        }
    }
}
