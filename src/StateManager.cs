/*
 * Lazily loads a state of type T from storage on the first read of State, replacing it with a
 * freshly created and saved one when nothing loads or its SaveVersion differs from the current
 * version.
 */
using System;
using UnityEngine;

public abstract class StateManager<T, StateCreator> where T : BaseState, new() where StateCreator : BaseStateInitializer<T>, IDisposable, new()
{
    protected abstract string _fileName { get; }
    private T _state;

    private SaveToFile<T> _saveToFile;
    public T State
    {
        get
        {
            if (_state == null)
            {
                // _saveToFile is created only here, so WriteSave and DeleteSave need State to have
                // been read first.
                _saveToFile = new SaveToFile<T>(_fileName);
                _state = _saveToFile.Load();
                if (_state == null || _state.SaveVersion != GameVersion.SaveVersionParam)
                {
                    using StateCreator stateResetter = new StateCreator();
                    _state = stateResetter.Create();
                    WriteSave();
                }
            }
            return _state;
        }
    }

    protected bool IsInitialized => _saveToFile != null;
    public BaseState.StateType Type => State.Type;

    public void WriteSave() => _saveToFile.SerializeAndSave(State);

    public virtual void DeleteSave() => _saveToFile.DeleteSave();

    bool _needTosave = false;
}
