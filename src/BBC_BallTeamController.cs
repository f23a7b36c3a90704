/*
 * Runs the ball-team shop. It builds one team card and one hidden introduce panel for each
 * configured team, then handles buying, selling and stat upgrades: it checks the ill and idle
 * states, opens the shared deal dialog or a tip panel, and charges or refunds the player's money.
 * Two lists are kept. m_BallTeamList holds every card that was built, and m_BallTeam holds only
 * the cards the player owns; counts, income, totals and champion numbers each read one of them.
 * Init must run before any event handler because every handler reads m_Player, and buying or
 * selling takes two steps: the event method shows the dialog and binds its button, and the click
 * runs the transaction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BBC_BallTeamController : MonoBehaviour
{
    public Transform parent_Transform;
    public GameObject team_obj;
    public GameObject introduce_obj;
    public GameObject upFail_obj;
    public Transform upFail_obj_Tr;
    public GameObject deal_Obj;
    public GameObject tip_Obj;

    /// <summary>
    /// Both dialog components are taken from deal_Obj and tip_Obj in Start, so every handler
    /// depends on Start having run first.
    /// </summary>
    private BBC_BallTeamDeal m_BallTeamDeal;
    private BBC_BallTeamTip m_BBC_BallTeamTip;
    private Player m_Player;
    /// <summary>
    /// Teams the player currently owns, a subset of m_BallTeamList; a purchase adds a team and a
    /// sale removes it.
    /// </summary>
    private List<BBC_BallTeam> m_BallTeam = new List<BBC_BallTeam>();
    /// <summary>
    /// Every card built by IEInit, owned or not; yearly updates, income refreshes and introduce
    /// closing walk this list.
    /// </summary>
    private List<BBC_BallTeam> m_BallTeamList = new List<BBC_BallTeam>();
    /// <summary>
    /// True until the first purchase after Init, so only that one purchase writes an entry to the
    /// player's record.
    /// </summary>
    private bool isFirst = true;
    /// <summary>
    /// When true, an upgrade waits for the confirm dialog. After a confirmed upgrade it takes the
    /// dialog toggle's value, so ticking the toggle makes later upgrades charge at once until the
    /// next Init sets it back.
    /// </summary>
    public bool ifNeedTip_UP = true;

    public void Start()
    {
        m_BallTeamDeal = deal_Obj.GetComponent<BBC_BallTeamDeal>();
        m_BBC_BallTeamTip = tip_Obj.GetComponent<BBC_BallTeamTip>();
    }

    /// <summary>
    /// Rebinds the player, resets the first-buy and confirm flags, and rebuilds every card. Destroy
    /// takes effect at the end of the frame, so removing children while looping over
    /// parent_Transform leaves the loop intact.
    /// </summary>
    public void Init( Player m_Player )
    {
        this.m_Player = m_Player;

        isFirst = true;
        ifNeedTip_UP = true;
        //清除赛队
        foreach ( Transform childsTransform in parent_Transform )
        {
            Destroy( childsTransform.gameObject );
        }

        m_BallTeam.Clear();
        m_BallTeamList.Clear();
        // Cards are built over several frames, so the counts and lists stay partial until the
        // coroutine finishes. A build still running from an earlier Init stops first.
        StopCoroutine( "IEInit" );
        StartCoroutine( "IEInit" );
    }

    /// <summary>
    /// Waits 0.1 s, then for each entry in Ball_Team_Data creates a card and its introduce panel as
    /// siblings under parent_Transform and builds the card's data from the entry and the shared
    /// config. Each card takes one 0.1 s step, so with ten entries GetBallTeamCount reaches ten
    /// only after about 1.1 s.
    /// </summary>
    IEnumerator IEInit()
    {
        yield return new WaitForSeconds( 0.1f );

        for ( int i = 0; i < GameDataController.Ball_Team_Data.Count; i++ )
        {
            GameObject team = Instantiate( team_obj, parent_Transform );
            GameObject introduce = Instantiate( introduce_obj, parent_Transform );
            introduce.SetActive( false );
            BBC_BallTeam tmp_BallTeam = team.GetComponent<BBC_BallTeam>();
            BallTeamData t_BallReamData = new BallTeamData( GameDataController.Ball_Team_Data[i], GameDataController.m_BallTeamConfigData );
            tmp_BallTeam.Init( this, introduce, t_BallReamData );
            m_BallTeamList.Add( tmp_BallTeam );
            yield return new WaitForSeconds( 0.1f );
        }
    }
    //赛队总数
    public int GetBallTeamCount()
    {
        return m_BallTeamList.Count;
    }
    //已拥有赛队总数
    public int GetBoughtTeamCount()
    {
        return m_BallTeam.Count;
    }
    //赛队点击购买事件
    public void BuyTeamEvent( BBC_BallTeam t_BallTeam )
    {
        // The ill check runs before the idle check, and either one refuses the action with a hint
        // and a failure sound; sale, upgrade and ifCanUpTeamStats start with the same pair.
        if ( GameDataController.isill ) {
            GameHintController._instance.ShowIsill( m_Player.GetCurrentillTime() );
            GameHintController._instance.ShowHintText();

            GameSoundController._instance.PlayOnClickButtonFailedSound();
            return;
        }


        //	闲置时效果；	1 => Toast	提示‘您当前正置于闲置状态，无法操作’
        if ( m_Player.tag_idleAbout ) {
            string hintStr = string.Format( LanguageController.GetText( "tx_code_heirloomIdleAboutAct" ) );

            GameHintController._instance.ShowOtherInformEventHint( hintStr, false, true, false, HintType_Other.Common );
            GameHintController._instance.ShowHintText();

            GameSoundController._instance.PlayOnClickButtonFailedSound();
            return;
        }

        //赛队拥有上限
        if ( m_BallTeam.Count == GameDataController._instance.allowCreateBallTeamCount ) {
            // Buying stops once the owned count equals allowCreateBallTeamCount, and the OnlyOne
            // tip then replaces the deal dialog.
            deal_Obj.SetActive( false );
            tip_Obj.SetActive( true );
            m_BBC_BallTeamTip.Init( TipType.OnlyOne );
            return;
        }

        deal_Obj.SetActive( true );
        tip_Obj.SetActive( false );
        m_BallTeamDeal.Init( t_BallTeam, DealType.buy );

        // The one dialog serves every card, so old listeners are removed first; without this, a
        // single click would also buy every team shown there before.
        m_BallTeamDeal.buyButton.onClick.RemoveAllListeners();
        m_BallTeamDeal.buyButton.onClick.AddListener( () => {
            BuyBallTeam( t_BallTeam );
            GameSoundController._instance.PlayOnClickButtonSound();

        } );
    }
    //确认购买赛队
    private void BuyBallTeam( BBC_BallTeam t_BallTeam )
    {
        BallTeamData m_BallReamData = t_BallTeam.GetData();

        // A team bought before costs 1.5 times its buyMoney, rounded by Convert.ToInt64 to the
        // nearest integer with ties to even. 1000 gives 1500, and 1001 gives 1501.5 and then 1502.
        // The deal dialog shows the same figure.
        long tmp_Money = m_BallReamData.buyMoney;
        if ( t_BallTeam.GetIfHadBuy() ) {
            tmp_Money = System.Convert.ToInt64( tmp_Money * 1.5 );
        }

        //查看金额
        if ( m_Player.money >= tmp_Money ) {
            // The charge happens only if the whole amount is available; otherwise the dialog
            // closes and the NotEnoughMoney tip shows.
            m_Player.money = m_Player.money - tmp_Money;
            GameSoundController._instance.PlayCostMoneySound();

            //加入到赛队列表
            m_BallTeam.Add( t_BallTeam );
            t_BallTeam.BuySuccess();

            if ( isFirst ) {
                FirstBuyRecord( t_BallTeam );
                isFirst = false;
            }

            deal_Obj.SetActive( false );

        }
        else {
            deal_Obj.SetActive( false );
            tip_Obj.SetActive( true );
            m_BBC_BallTeamTip.Init( TipType.NotEnoughMoney );
        }
    }
    //赛队点击卖出事件
    public void SaleTeamEvent( BBC_BallTeam t_BallTeam )
    {
        if ( GameDataController.isill ) {
            GameHintController._instance.ShowIsill( m_Player.GetCurrentillTime() );
            GameHintController._instance.ShowHintText();
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            return;
        }

        //	闲置时效果；	1 => Toast	提示‘您当前正置于闲置状态，无法操作’
        if ( m_Player.tag_idleAbout ) {
            string hintStr = string.Format( LanguageController.GetText( "tx_code_heirloomIdleAboutAct" ) );

            GameHintController._instance.ShowOtherInformEventHint( hintStr, false, true, false, HintType_Other.Common );
            GameHintController._instance.ShowHintText();

            GameSoundController._instance.PlayOnClickButtonFailedSound();
            return;
        }

        //查看赛队列表是否有该赛队
        if ( m_BallTeam.Contains( t_BallTeam ) ) {
            // Only owned teams can be sold; for any other team the dialog stays closed and the
            // DontHave tip shows.
            deal_Obj.SetActive( true );
            tip_Obj.SetActive( false );
            m_BallTeamDeal.Init( t_BallTeam, DealType.sale );

            m_BallTeamDeal.saleButton.onClick.RemoveAllListeners();
            m_BallTeamDeal.saleButton.onClick.AddListener( () => {
                SaleBallTeam( t_BallTeam );
                GameSoundController._instance.PlayOnClickButtonSound();

            } );
        }
        else {
            deal_Obj.SetActive( false );
            tip_Obj.SetActive( true );
            m_BBC_BallTeamTip.Init( TipType.DontHave );
        }
    }
    //确认卖出赛队
    private void SaleBallTeam( BBC_BallTeam t_BallTeam )
    {
        BallTeamData m_BallReamData = t_BallTeam.GetData();
        // The refund is the base buyMoney, even for a team that was bought at 1.5 times the price.
        m_Player.money += m_BallReamData.buyMoney;
        GameSoundController._instance.PlayAddMoneySound();

        //在赛队列表移除该赛队
        t_BallTeam.SaleSuccess();
        m_BallTeam.Remove( t_BallTeam );

        deal_Obj.SetActive( false );
    }
    //赛队点击升级事件
    public void UpTeamStatsEvent( BBC_BallTeam t_BallTeam, TeamStats teamStats )
    {
        if ( GameDataController.isill ) {
            GameHintController._instance.ShowIsill( m_Player.GetCurrentillTime() );
            GameHintController._instance.ShowHintText();

            GameSoundController._instance.PlayOnClickButtonFailedSound();
            return;
        }

        //	闲置时效果；	1 => Toast	提示‘您当前正置于闲置状态，无法操作’
        if ( m_Player.tag_idleAbout ) {
            string hintStr = string.Format( LanguageController.GetText( "tx_code_heirloomIdleAboutAct" ) );

            GameHintController._instance.ShowOtherInformEventHint( hintStr, false, true, false, HintType_Other.Common );
            GameHintController._instance.ShowHintText();

            GameSoundController._instance.PlayOnClickButtonFailedSound();
            return;
        }

        //查看赛队列表是否有该赛队
        if ( m_BallTeam.Contains( t_BallTeam ) ) {
            deal_Obj.SetActive( true );
            tip_Obj.SetActive( false );


            // With the confirm flag set, the upgrade waits for the dialog button and then copies
            // the toggle state into ifNeedTip_UP. With the flag cleared, the upgrade runs at once,
            // and UpTeamStats closes the deal dialog that was just opened.
            if ( ifNeedTip_UP ) {
                m_BallTeamDeal.Init( t_BallTeam, teamStats, ifNeedTip_UP );
                m_BallTeamDeal.upButton.onClick.RemoveAllListeners();
                m_BallTeamDeal.upButton.onClick.AddListener( () => {
                    UpTeamStats( t_BallTeam, teamStats );
                    ifNeedTip_UP = m_BallTeamDeal.GetIfNeedTip();
                    GameSoundController._instance.PlayOnClickButtonSound();
                } );
            }
            else {
                UpTeamStats( t_BallTeam, teamStats );
            }
        }
        else {
            deal_Obj.SetActive( false );
            tip_Obj.SetActive( true );
            m_BBC_BallTeamTip.Init( TipType.DontHave );
        }
    }

    /// <summary>
    /// Runs the same ill and idle checks as the event handlers and shows their hints, but opens no
    /// dialog; true means an upgrade may go ahead.
    /// </summary>
    public bool ifCanUpTeamStats()
    {
        if ( GameDataController.isill ) {
            GameHintController._instance.ShowIsill( m_Player.GetCurrentillTime() );
            GameHintController._instance.ShowHintText();

            GameSoundController._instance.PlayOnClickButtonFailedSound();
            return false;
        }

        //	闲置时效果；	1 => Toast	提示‘您当前正置于闲置状态，无法操作’
        if ( m_Player.tag_idleAbout ) {
            string hintStr = string.Format( LanguageController.GetText( "tx_code_heirloomIdleAboutAct" ) );

            GameHintController._instance.ShowOtherInformEventHint( hintStr, false, true, false, HintType_Other.Common );
            GameHintController._instance.ShowHintText();

            GameSoundController._instance.PlayOnClickButtonFailedSound();
            return false;
        }
        return true;
    }
    //升级赛队
    public void UpTeamStats( BBC_BallTeam t_BallTeam, TeamStats teamStats )
    {
        // Charges upMoney and adds one step to the given stat when the player can pay, and
        // otherwise shows the NotEnoughMoney tip. The deal dialog closes either way.
        BallTeamData m_BallReamData = t_BallTeam.GetData();
        if ( m_Player.money >= m_BallReamData.upMoney ) {

            m_Player.money -= m_BallReamData.upMoney;
            GameSoundController._instance.PlayCostMoneySound();

            t_BallTeam.AddBallTeamStats( teamStats );
            deal_Obj.SetActive( false );
        }
        else {
            deal_Obj.SetActive( false );
            tip_Obj.SetActive( true );

            m_BBC_BallTeamTip.Init( TipType.NotEnoughMoney );
        }
    }

    /// <summary>
    /// Keeps paying upMoney and adding the stat until AddBallTeamStats returns true, which ends the
    /// method with no tip, or until money runs short. When the loop stops for lack of money, the
    /// tip panel opens with ContinuousUpgradeFailed. This method leaves deal_Obj untouched.
    /// </summary>
    public void ContinuousUpTeamStats( BBC_BallTeam t_BallTeam, TeamStats teamStats )
    {
        BallTeamData m_BallReamData = t_BallTeam.GetData();
        while ( m_Player.money >= m_BallReamData.upMoney ) {

            m_Player.money -= m_BallReamData.upMoney;
            GameSoundController._instance.PlayCostMoneySound();

           if( t_BallTeam.AddBallTeamStats( teamStats ) ) {
                return;
            }
        }

        tip_Obj.SetActive( true );

        if( m_Player.money < m_BallReamData.upMoney ) {
            m_BBC_BallTeamTip.Init( TipType.ContinuousUpgradeFailed );
        }
    }
    //升级是否成功提示
    public void UpResultTip( bool result, float source_K = 0.0f, float current_K = 0.0f, TeamStats stats = TeamStats.coach_data_01 )
    {
        // On success, closes the dialog and shows the UpSucceed tip with the stat name and its
        // before and after values. On failure, spawns a new upFail_obj under upFail_obj_Tr and
        // leaves the panels as they are.
        if ( result ) {
            deal_Obj.SetActive( false );
            tip_Obj.SetActive( true );
            m_BBC_BallTeamTip.Init( TipType.UpSucceed, stats, source_K, current_K );
            GameSoundController._instance.PlayBBCUpSuccessSound();
        }
        else {
            Instantiate( upFail_obj, upFail_obj_Tr );
        }
    }
    //赛队总金额
    public long GetTotalMoney()
    {
        // Adds up the base buyMoney of the owned teams, and returns 0 when none are owned. Owned
        // teams at 1000 and 2500 give 3500.
        long tmp_Value = 0;
        if ( m_BallTeam.Count != 0 ) {
            foreach ( BBC_BallTeam value in m_BallTeam ) {
                tmp_Value += value.GetData().buyMoney;
            }
        }
        return tmp_Value;
    }
    //新的一年
    public void NextYear()
    {
        // Every card advances a year, whether or not the player owns it.
        for ( int i = 0; i < m_BallTeamList.Count; i++ ) {
            m_BallTeamList[i].NextYear( m_Player );
        }
    }
    //主场收入更新
    public void Income()
    {
        // Every card refreshes its numbers, but only owned teams pay income to the player.
        for ( int i = 0; i < m_BallTeamList.Count; i++ ) {
            m_BallTeamList[i].UpdateNum();
        }

        if ( m_BallTeam.Count != 0 ) {
            foreach ( BBC_BallTeam value in m_BallTeam ) {
                value.Income( m_Player );
            }
        }
    }
    //记录购买赛队第一次记录
    private void FirstBuyRecord( BBC_BallTeam t_BallTeam )
    {
        // The record text takes the current year and the team name, in that order.
        string tmp_str = string.Format( LanguageController.GetText( "tx_code_BuyTeamRecord" ), GameDataController.year, t_BallTeam.GetData().teamName );
        m_Player.addPlayerRecord( tmp_str );
    }
    //重置赛队
    public void ResetBallTeam()
    {
        // Each card's DoDestroy runs before the children are destroyed. Both lists are then
        // cleared, so the counts read 0 at once even though the objects disappear only at the end
        // of the frame.
        for ( int i = 0; i < m_BallTeamList.Count; i++ ) {
            m_BallTeamList[i].DoDestroy();
        }

        foreach ( Transform childsTransform in parent_Transform ) {
            Destroy( childsTransform.gameObject );
        }

        m_BallTeam.Clear();
        m_BallTeamList.Clear();
    }
    //点击一个开启开关，关闭其他全部的
    public void CloseAllIntroduce( BBC_BallTeam t_BallTeam )
    {
        // The clicked card is skipped by reference, so its own panel keeps its state.
        for ( int i = 0; i < m_BallTeamList.Count; i++ ) {
            if ( t_BallTeam != m_BallTeamList[i] ) {
                m_BallTeamList[i].CloseMyIntroduce();
            }
        }
    }
    //获取最佳冠军数
    public int GetBestChampionNum()
    {
        // Starts at 100 and keeps the smallest championship count among owned teams, so owned
        // teams with 3 and 7 give 3. With none owned the result is 0, and counts above 100 all
        // give 100.
        int tmp_Value = 0;
        if ( m_BallTeam.Count != 0 ) {


            tmp_Value = 100;
            foreach ( BBC_BallTeam value in m_BallTeam ) {
                int tmp_ChampionNum = value.GetChampion_Num();
                if ( tmp_ChampionNum <= tmp_Value ) {
                    tmp_Value = tmp_ChampionNum;
                }
            }
        }
        return tmp_Value;
    }

    /// <summary>
    /// Hides the view by collapsing the x scale to 0 instead of deactivating it, so the object
    /// stays active and its coroutines keep running; true restores a scale of 1.
    /// </summary>
    public void ShowObj( bool state )
    {
        if ( state ) {
            this.gameObject.transform.localScale = new Vector3( 1, 1, 1 );
        }
        else {
            this.gameObject.transform.localScale = new Vector3( 0, 1, 1 );
        }
    }
}
