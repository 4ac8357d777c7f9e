/*
 * Schedules model objects with two lists. AddModel either runs a model at once or appends it to
 * the list that is not being processed. Update processes the current list, re-queues each model
 * that returns true into the other list, clears the current list and swaps the index. Because of
 * this, models added during a pass never change the list being iterated.
 */
using UnityEngine;
using model;
using System.Collections.Generic;

public class MyModelManager : mySingleton<MyModelManager>
{
    private const int MESSAGE_LIST_MAX = 2;

    private int _iCurrentListIndex = 0;

    private List<model.Model>[] _modelList = new List<model.Model>[MESSAGE_LIST_MAX];
    public MyModelManager()
	{
        for (int i = 0; i < MESSAGE_LIST_MAX; ++i)
        {
            _modelList[i] = new List<model.Model>();
        }
    }
    public bool ModelIsEmpty()
    {
        return (_modelList[0].Count == 0 && _modelList[1].Count == 0);
    }
    /// <summary>
    /// Returns the index of the other buffer, where new and re-queued models go.
    /// </summary>
    private int p_iNextListIndex { get { return _iCurrentListIndex == 0 ? 1 : 0; } }
    private void changeListIndex()
    {
        _iCurrentListIndex = _iCurrentListIndex == 0 ? 1 : 0;
    }
    private void updateModel(List<model.Model> modelList)
    {
        if (modelList.Count > 0)
        {
            foreach (model.Model model in modelList)
            {
                bool bUpdateResult = true;

                // A model whose delay has not run out keeps bUpdateResult true and is re-queued
                // without updating.
                if (model.UpdateDelayTime()) //时间到了
                {
                    if (model.m_bCloseBox)
                    {
                        //命令转换器发送命令阻塞中
                    }
                    bUpdateResult = model.Update();
                }

                if (bUpdateResult) //本跳未完成
                {
                    // Passing true skips the immediate-run path, so the model goes into the other
                    // list for the next pass.
                    AddModel(model, true);        //继续压入List
                }
            }
            modelList.Clear();
        }
        // The index swaps even when the list was empty, so the lists alternate on every Update.
        changeListIndex();
    }

    // 添加正在处理的Command列表
    public void AddModel(model.Model model, bool bOnlyAdd=false)
    {
        if (!bOnlyAdd && model.ImmediatelyRun())
        {
            if (model.m_bCloseBox)
            {
                //命令转换器发送命令阻塞中
            }

            // An immediate model gets exactly one Update; if it returns true, an error is logged
            // and the model is not queued.
            if (model.Update())
            {
                myDebug.LogError("No Return false!!!" + model.ToString(), "None");
            }
        }
        else
        {
            _modelList[p_iNextListIndex].Add(model);
        }
    }

    public void Update()
    {
        updateModel(_modelList[_iCurrentListIndex]);
    }
    /// <summary>
    /// Empties both lists but leaves the current index as it is.
    /// </summary>
    public void Clear()
    {
        foreach (List<model.Model> modelList in _modelList)
        {
            modelList.Clear();
        }
    }
}
