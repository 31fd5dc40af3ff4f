/*
 * Page navigation log record. Both constructors take the origin page from LogmentMgr's current UI
 * path name, and the setters fill type, goal and remark later for a record built empty.
 */
using UnityEngine;

public class PageLog  {

    public int type;
    public string OriPage;
    public string GoalPage;
    public string remark;

    public PageLog()
    {
        this.OriPage = LogmentMgr.self.GetLogmentPathName(LogmentMgr.self.getCurUIPath());
    }
    public PageLog(PageEnum type,string goalpage,LogmentPathEnum goalPathEnum)
    {
        this.type = (int) type;
        this.OriPage = LogmentMgr.self.GetLogmentPathName(LogmentMgr.self.getCurUIPath());
        this.GoalPage = goalpage;
        this.remark = LogmentMgr.self.GetLogmentPathName(goalPathEnum);
    }

    public void SetPageLogType(PageEnum type)
    {
        this.type = (int) type;
    }
    public void SetGoalPage(string goalpage)
    {
        this.GoalPage = goalpage;
    }
    public void SetRemark(string remark)
    {
        this.remark = remark;
    }
}
