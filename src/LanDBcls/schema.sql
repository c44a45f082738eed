-- The tables of the LanDBcls classes, one column per field with the same name.
create table target (
    ID bigint identity primary key,
    PID varchar(255),
    regID varchar(255),
    SessionID bigint,
    status bigint,
    VID varchar(255),
    PName varchar(255),
    sex varchar(255),
    IDCard varchar(255),
    in_date datetime2,
    out_date datetime2,
    in_dept varchar(255),
    out_dept varchar(255),
    out_diag varchar(255),
    EMRINPATIENTDATE datetime2,
    DEPTID varchar(255),
    AREAID varchar(255),
    pagecount bigint,
    creattime datetime2,
    starttime datetime2,
    endtime datetime2,
    errorcount int
);

create table PDFs (
    ID bigint identity primary key,
    JobID int,
    typeID int,
    SessionID int,
    TargetID int,
    CreatTime datetime2,
    pagecount int,
    folder varchar(255),
    filename varchar(255),
    MD5Hash varchar(255),
    PDFtext varchar(8000),
    bigclassname varchar(255),
    smallclassname varchar(255),
    status int,
    filesize bigint
);

create table MODELTYPES (
    ID bigint identity primary key,
    type int,
    Modelname varchar(255),
    Modelcode varchar(255),
    ModelDllPath varchar(255),
    isband int,
    orders int,
    allowautocommit int
);

create table Errorlog (
    ID bigint identity primary key,
    TargetID int,
    SessionID bigint,
    Errortime datetime2,
    JobID int,
    regID varchar(255),
    PID varchar(255),
    ErrorCode varchar(255),
    ErrorText varchar(8000)
);

create table Session (
    ID bigint identity primary key,
    IP varchar(255),
    Mname varchar(255),
    MAC varchar(255),
    LoginUserName varchar(255),
    LoginSID varchar(255),
    uptime datetime2,
    lasttime datetime2,
    status int,
    hellobit int,
    speed float,
    currentjob int,
    currentPID varchar(255),
    currentTarget int
);

create table Job (
    ID bigint identity primary key,
    TypeID int,
    SessionID int,
    TargetID int,
    status int,
    pagecount int,
    finishcount int,
    creattime datetime2,
    starttime datetime2,
    finishtime datetime2
);
