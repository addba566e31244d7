// Stand-in for the Patreon sign-in plug-in: it reaches no sign-in service. connect() answers after about a
// second of game time through onConnect, unpaid: pledge stays 0 unless a test's own call sets it, and the
// answer goes through onError instead when a test sets error. cancel() before then stops the answer.
using System;
using System.Collections;
using UnityEngine;

public class Patreon : MonoBehaviour
{
    public Action<string> onConnect, onError;
    public int pledge;
    public string error;
    int attempt;

    public void connect() => StartCoroutine(Answer(++attempt));

    public void cancel() => attempt++;

    IEnumerator Answer(int thisAttempt)
    {
        yield return new WaitForSeconds(1f);
        if (thisAttempt != attempt) yield break;
        if (error != null) onError(error); else onConnect("connected");
    }
}
